/*
 * Loads a portal game in a WebGL build. Initialization asks the hosting page to run
 * checkForAction. LoadGame fetches the game's JSON by ID, then fades in and stages that JSON on
 * SceneHandler as a game load.
 */
using UnityEngine;
using System.Collections;

public class WebGLController : MonoBehaviour
{
	Game game;
	int gameID;

	public void Initialization(Game game)
	{
		this.game = game;
		Application.ExternalCall("checkForAction");

		Debug.Log("WebGLController.Initialization: "+game);
	}

	public void LoadGame(int gameID) {
		Debug.Log("WebGLController.LoadGame(" + gameID + ")");

		game.StartCoroutine(FetchGameRoutine(gameID));

		this.gameID = gameID;
	}

	/// <summary>
	/// Posts game_id to the player API and waits for the result. A null result does nothing. An
	/// exception while reading the result is logged rather than rethrown. The scene is staged
	/// inside the fade-in callback.
	/// </summary>
	IEnumerator FetchGameRoutine(int gameID) {
		TalnovoWebRequest fetchGameWebRequest = new TalnovoWebRequest(
			Game.game,
			new PostWebRequestFormField[] { new PostWebRequestFormField("game_id", gameID.ToString()) },
			"https://www.gameportal.example/player-api/get-game/");
		ReturnDataCoroutine returnDataRoutine = new ReturnDataCoroutine(Game.game, fetchGameWebRequest.PostRequestRoutine());
		yield return returnDataRoutine.coroutine;

		try {
			if (returnDataRoutine.result != null) {
				string gameJSON = (string)returnDataRoutine.result;
				Debug.Log("WebGLController.LoadGame(" + gameID + "): gameJSON=" + gameJSON);
				if (gameJSON != null) {
					game.gui.fader.FadeIn(new Fader.Callback(delegate {
						SceneHandler.sceneHandler.SetTask(SceneHandler.Task.LoadGame);
						SceneHandler.sceneHandler.SetSavegameString(gameJSON);
						SceneHandler.sceneHandler.CallSceneHandler();
					}));
				} else {
					Debug.LogError("WebGLController.LoadGame(" + gameID + "): Empty JSON-Scenefile returned.");
				}
			}
		}
		catch {
			Debug.LogError("WebGLController.LoadGame(" + gameID + "): Exception: could not load game.");
		}
		this.gameID = gameID;
	}
}
