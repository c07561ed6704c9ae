/*
 * Reports play sessions and editor build time to a backend by posting form fields from coroutines
 * that run on the shared Game object. Initialization must come first, because every routine is
 * started on that object and reads its scene id and GUI state. RegisterPlaySession sends one
 * request with the game id and the duration. The interval loop waits until a scene id exists and
 * sends a zero-second update at once. It then sends a 10-second update each time its counter
 * reaches 10 seconds, for as long as the GUI stays in editor state.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class SessionController : MonoBehaviour
{
    /// <summary>
    /// Set by Initialization and used by every other method to start or stop coroutines, so it must
    /// be assigned before any of them runs.
    /// </summary>
    Game game;

    /// <summary>
    /// Keeps the running interval enumerator so that a restart or a stop can target that same
    /// instance.
    /// </summary>
    IEnumerator updateBuildSessionIntervalRoutine;

    public void Initialization(Game game)
    {
        this.game = game;
    }

    /// <summary>
    /// Reads the current game id from the web view and passes it, with the duration, to a coroutine
    /// that posts one play-session record.
    /// </summary>
    public void RegisterPlaySession(float duration)
    {
        Debug.Log("Register play session.");
        
        int gameId = TalnovoWebView.talnovoWebView.GetCurrentGameId();
        
        Debug.Log("Register play session: " + gameId);
        
        StartRegisterPlaySessionRoutine(gameId, duration);
    }

    void StartRegisterPlaySessionRoutine(int gameId, float duration)
    {
        Debug.Log("Start register play session routine.");
        game.StartCoroutine(RegisterPlaySessionRoutine(gameId, duration));
    }

    IEnumerator RegisterPlaySessionRoutine(int gameId, float duration)
    {
        TalnovoWebRequest request = new TalnovoWebRequest(game,
                                                            new PostWebRequestFormField[] {
                                                            new PostWebRequestFormField("action", "register_play_session"),
                                                            new PostWebRequestFormField("token", "YOUR_API_TOKEN"),
                                                            new PostWebRequestFormField("game_id", gameId.ToString()),
                                                            new PostWebRequestFormField("duration", duration.ToString()) },
                                                            "https://game-backend.example/api/");

        ReturnDataCoroutine returnDataRoutine = new ReturnDataCoroutine(game, request.PostRequestRoutine());
        yield return returnDataRoutine;

        Debug.Log("Register play session routine done.");
    }

    public void StartUpdateBuildSessionIntervalRoutine()
    {
        Debug.Log("[Session Controller: ] 1");
        
        // Stopping the earlier loop first keeps repeated starts from leaving two loops reporting
        // time at once.
        if(updateBuildSessionIntervalRoutine != null)
        {

            game.StopCoroutine(updateBuildSessionIntervalRoutine);
        }

        updateBuildSessionIntervalRoutine = UpdateBuildSessionIntervalRoutine();
        game.StartCoroutine(updateBuildSessionIntervalRoutine);
    }

    public void StopUpdateBuildSessionIntervalRoutine()
    {
        if (updateBuildSessionIntervalRoutine != null)
        {
        game.StopCoroutine(updateBuildSessionIntervalRoutine);
        }
        
    }

    IEnumerator UpdateBuildSessionIntervalRoutine()
    {
        Debug.Log("[Session Controller: ] 2");
        // The counter adds up frame time, and buildTime is both the reporting period and the
        // number of seconds each update reports.
        float counter = 0.0f;
        const int buildTime = 10; //seconds
        
        Debug.Log("[Session Controller]: " + game.gui.guiState);
        
        // The request needs a save game id, so the loop waits frame by frame until the scene has
        // one.
        while (string.IsNullOrEmpty(game.GetCurrentSceneId()))
        {
            yield return null;
        }

        // Sends an update with 0 seconds before the timed loop begins.
        UpdateBuildSession(0);
        // The coroutine ends as soon as the GUI leaves editor state, and any time since the last
        // report is dropped: leaving at 25 seconds reports 10 and 10 and loses 5.
        while (game.gui.guiState == GuiState.editor)
        {
            counter += Time.deltaTime;
            
            if (counter >= buildTime)
            {
                Debug.Log("[Session Controller: ] 3.1");
                // Resetting to zero, not subtracting 10, drops the frame overshoot, so 10.02
                // seconds counts as 10.
                counter = 0.0f;
                UpdateBuildSession(buildTime);
            }

            yield return null;
        }
    }

    void UpdateBuildSession(int buildTime)
    {
        Debug.Log("[Session Controller] 4");
        // Each update runs as its own coroutine, so a slow request does not hold up the counting
        // loop.
        game.StartCoroutine(UpdateBuildSessionRoutine(game.GetCurrentSceneId(), buildTime));
        Debug.Log("[Session Controller] Current scene ID: " + game.GetCurrentSceneId());
    }
    
    /// <summary>
    /// Posts the action, token, save game id and build time, then waits for the request coroutine
    /// to finish.
    /// </summary>
    IEnumerator UpdateBuildSessionRoutine(string savegameId, int buildTime)

    {
        Debug.Log("[Session Controller: ] 5");
        
        Debug.Log("[Session Controller: ] " + savegameId);
        Debug.Log("[Session Controller: ] "+ buildTime);

        TalnovoWebRequest request = new TalnovoWebRequest(game,
                                                            new PostWebRequestFormField[] {
                                                            new PostWebRequestFormField("action", "update_build_session"),
                                                            new PostWebRequestFormField("token", "YOUR_API_TOKEN"),
                                                            new PostWebRequestFormField("savegame_id",savegameId),
                                                            new PostWebRequestFormField("build_time", buildTime.ToString()) },
                                                            "https://game-backend.example/api/");

        ReturnDataCoroutine returnDataRoutine = new ReturnDataCoroutine(game, request.PostRequestRoutine());
        yield return returnDataRoutine.coroutine;

        Debug.Log("Update build session routine done.");
    }
}
