/*
 * Posts a like for a scene id and shows the count that the server returns. Liked ids persist in
 * PlayerPrefs as JSON under "likes". Like reloads that list on each click and skips ids already
 * present or a running request. Otherwise it adds the id and starts LikeRoutine on the game
 * object, which checks the connection, posts, saves the list and shows the count. GetLikesRoutine
 * only fetches the count. SetPostId must be called before either.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LikeButton : LoadingButton {
    private int postId;
    private string creatorName;
    private int creatorId;
    private Coroutine likeRoutine;
    private bool likeRoutineRunning;

    private Likes globalLikes;

    public override void Initialization(Game game) {
        base.Initialization(game);

        // Debug builds post to a staging endpoint instead of the field's default.
        if (Debug.isDebugBuild)
            url = "http://stage.scenes.example/api/like-scene/";
    }

    private string url = "https://scenes.example/api/like-scene/";

    public IEnumerator getLikesRoutine;

    /// <summary>
    /// Stops the externally assigned fetch routine, which runs on the game object and would
    /// otherwise outlive this button.
    /// </summary>
    public void OnDestroy() {
        if (getLikesRoutine != null && game != null)
            game.StopCoroutine(getLikesRoutine);
    }

    public override void OnClick() {
        base.OnClick();
        Like();
    }

    public void Like() {
        if (PlayerPrefs.HasKey("likes"))
            globalLikes = JsonUtility.FromJson<Likes>(PlayerPrefs.GetString("likes"));
        else
            globalLikes = new Likes();

        // The id is added before the request but saved only after a response. A failed connection
        // check therefore leaves it unsaved, and the next click reloads the list without it.
        if (!likeRoutineRunning && !globalLikes.sceneIds.Contains(postId)) {
            globalLikes.sceneIds.Add(postId);
            likeRoutine = game.StartCoroutine(LikeRoutine());
        }
        else
            Debug.Log("Scene has already been liked!");
    }

    public LikeButton SetPostId(int postId) {
        this.postId = postId;
        return this;
    }

    public LikeButton SetCreatorName(string creatorName) {
        this.creatorName = creatorName;
        return this;
    }

    public LikeButton SetCreatorId(int creatorId) {
        this.creatorId = creatorId;
        return this;
    }

    public int GetCreatorId() {
        return creatorId;
    }

    public int GetPostId() {
        return postId;
    }

    public IEnumerator GetLikesRoutine() {
        StartLoading();

        yield return game.gui.StartCoroutine("CheckInternetConnection", Game.checkConnectionUrl);

        if (!game.gui.hasInternetConnection) {
            buttonLabel.SetText(string.Empty);
            StopLoading();
            yield break;
        }

        WWWForm form = new WWWForm();
        form.AddField("scene_id", postId);
        // This extra field sets the fetch apart from LikeRoutine's post, which sends only
        // scene_id.
        form.AddField("get_likes", postId);

        WWW www = new WWW(url, form);
        yield return www;

        var response = www.text;
        www.Dispose();
        www = null;

        Debug.Log("[Like Scene] " + response);

        // The response body is read as a bare integer count.
        int likes = int.Parse(response);

        buttonLabel.SetText(likes.ToString());

        StopLoading();
    }

    private IEnumerator LikeRoutine() {
        likeRoutineRunning = true;
        StartLoading();

        yield return game.gui.StartCoroutine("CheckInternetConnection", Game.checkConnectionUrl);

        // With no connection, the running flag is reset so a later Like can retry.
        if (!game.gui.hasInternetConnection) {
            StopLoading();
            likeRoutineRunning = false;
            game.gui.alertOverlay.Reset().SetupForNotification().SetTitle("Couldn't connect to Talnovo!")
                .SetMessage("Please check your internet connection and try again.").FadeIn(1f);
            yield break;
        }

        WWWForm form = new WWWForm();
        form.AddField("scene_id", postId);


        WWW www = new WWW(url, form);

        yield return www;

        var response = www.text;
        www.Dispose();
        www = null;

        Debug.Log("[Like Scene] " + response);
        PlayerPrefs.SetString("likes", JsonUtility.ToJson(globalLikes));
        int likes = int.Parse(response);

        if (likes == 1)
            buttonLabel.SetText(likes.ToString());
        else
            buttonLabel.SetText(likes.ToString());

        StopLoading();
        likeRoutineRunning = false;
    }
}

/// <summary>
/// JsonUtility needs Serializable and a public field to round-trip the list.
/// </summary>
[System.Serializable]
public class Likes {
    public List<int> sceneIds = new List<int>();
}
