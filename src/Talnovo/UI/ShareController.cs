/*
 * Uploads the current game as a form POST with the serialized snapshot, title, description and an
 * optional JPEG screenshot, reporting the outcome through UnityEvents and a permalink field. The
 * singleplayer and multiplayer entry points check their rules; TriggerShare then restores the last
 * snapshot, and SetupShare sets its multiplayer flag and asset count, hands it to the share panel
 * and loads screenshots. ShareGame requires a title and a user token before starting ShareRoutine.
 * The running coroutine and request are kept in fields so a new share or CancelShare can stop
 * them, as they run on Game.game.
 */
using System.Collections;
using System.IO;
using Talnovo.Web.Authentication;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Talnovo.Web;
using UnityEngine.Events;
using Talnovo.UI.Localization;

namespace Talnovo.UI
{
    public class ShareController :
        MonoBehaviour
    {
        IEnumerator shareRoutine;
        UnityWebRequest shareRequest;
        [SerializeField] InputField gameTitle;
        [SerializeField] InputField gameDescription;
        [SerializeField] ScreenshotsController screenshotsController;
        [SerializeField] GameObject loginScreen;
        [SerializeField] InputField permalink;
        [SerializeField] Notifications.Notification errorNotification;
        public SaveGame snapshot;
        [SerializeField] UnityEvent onShareFailure;
        [SerializeField] UnityEvent onShareSuccess;
        [SerializeField] UnityEvent onSendRequest;
        [SerializeField] UnityEvent onReceivedResult;

        public void GetScreenshots()
        {
            screenshotsController.SetupScreenshots(
                Game.game.saveGameController.GetBuildScreenshotsArray());
        }

        public void ShareGame()
        {
            if(string.IsNullOrEmpty(gameTitle.text))
            {
                errorNotification.ShowNotification("Please enter a title before submitting your game!");

                return;
            }
            var hasUserToken = Authenticator.HasUserToken();
            if (hasUserToken)
            {
                // Stopping an earlier run first means only the newest routine handles a result.
                if (shareRoutine != null) Game.game.StopCoroutine(shareRoutine);
                shareRoutine = ShareRoutine(snapshot);
                Game.game.StartCoroutine(shareRoutine);
            }
            else
            {
                // Without a token no upload starts; only the login screen is shown.
                loginScreen.SetActive(true);
            }
            
        }

        IEnumerator ShareRoutine(SaveGame snapshot)
        {
            WWWForm form = new WWWForm();
            form.AddField("token",                  "YOUR_SHARE_API_TOKEN");
            form.AddField("action",                 "share_game");
            form.AddField("game_scene_data",        JsonUtility.ToJson(snapshot));
            form.AddField("game_platform",          Application.platform.ToString());
            form.AddField("game_user_token",        PlayerPrefs.GetString("user_token"));
            form.AddField("game_title",             gameTitle.text);
            form.AddField("game_description",       gameDescription.text);

            Screenshot screenshot = screenshotsController.GetScreenshot();

            if (screenshot != null)
            {
                string filename = screenshot.filename;
                // Leaving here sends nothing and fires no events, so onSendRequest and
                // onReceivedResult are both skipped.
                if (string.IsNullOrEmpty(filename))
                {
                    Debug.LogError("No filename, screenshot probably missing.");
                    yield break;
                }
                string path = Path.Combine(Game.game.saveGameController.saveGamePath, filename);
                // A missing file makes ReadAllBytes throw, which ends the coroutine before any
                // request is sent.
                byte[] bytes = File.ReadAllBytes(path);

                form.AddBinaryData("game_screenshot", bytes, filename, "image/jpeg");
            }
            // Kept in shareRequest so CancelShare can abort it while it is in flight.
            UnityWebRequest www = shareRequest = UnityWebRequest.Post(URLs.ShareUrl, form);
            www.chunkedTransfer = false;
            onSendRequest.Invoke();
            yield return www.SendWebRequest();

            // Network and HTTP errors are caught here, an HTTP error as a failed upload; other
            // responses fall through to JSON parsing of the response body.
            if (www.isNetworkError || www.isHttpError)
            {
                Debug.LogError(www.error);
                // A network error alone only logs and then reaches onReceivedResult with no
                // failure event.
                if (www.isHttpError) onShareFailure.Invoke();
            }
            else
            {
                // Malformed JSON makes FromJson throw and ends the routine before
                // onReceivedResult; fields absent from the body stay at their defaults.
                var response = JsonUtility.FromJson<ShareGameResponse>(www.downloadHandler.text);
                // An ID of 0, including one missing from the response, counts as a failed upload.
                if (response.ID == 0)
                {
                    Debug.LogError("There was an error uploading, please try again.");
                    onShareFailure.Invoke();
                }
                else
                {
                    permalink.text = response.permalink;
                    // Share successful
                    onShareSuccess.Invoke();
                }
            }
            // Fires after success, failure or a network error alike.
            onReceivedResult.Invoke();
            //ensure we select the permalink when the share complete
            yield return null;
            // Also runs after failures, selecting whatever the permalink field already holds.
            permalink.Select();
        }

        public void CancelShare()
        {
            Game.game.GetCreatorUI().modal.SetTitle(LocalizationManager.instance.GetLocalizedValue("tkey_cancel_upload"));
            Game.game.GetCreatorUI().modal.SetMessage(LocalizationManager.instance.GetLocalizedValue("tkey_warning_cancel"));
            // The panel is hidden and the upload stopped only when the modal's confirm callback
            // runs.
            Game.game.GetCreatorUI().modal.ShowModal(delegate()
            {
                // Stopping the routine before aborting means no result events fire for the
                // cancelled upload.
                if (shareRoutine != null) Game.game.StopCoroutine(shareRoutine);
                if (shareRequest != null) shareRequest.Abort();
                gameObject.SetActive(false);
            }
            );
        }

        public void ShareSingleplayerGame()
        {
            if(!IsShareSingleplayerAllowed())
            {
                return;
            }

            TriggerShare(true);
        }

        public void ShareMultiplayerGame()
        {
            if(!IsShareMultiplayerAllowed())
            {
                return;
            }

            TriggerShare(false);
        }

        public void TriggerShare(bool singlePlayer)
        {
            Game.game.gui.ChangeSubState(GuiSubState.editorActive);

            // With a snapshot the scene is restored from it; without one the scene is left as is
            // and SetupShare creates a new save.
            SaveGame currentSnapShot = Game.game.saveGameController.GetLastSnapshot();
            if (currentSnapShot != null)
            {
                Game.game.saveGameController.SetSnapshot(currentSnapShot);
                Game.game.sceneController.RestoreSnapshot(currentSnapShot);
            }

            // The flag is inverted on the way to SetupShare: singlePlayer true becomes
            // isMultiplayer false.
            if(singlePlayer)
            {
                Game.game.googleAnalytics.analytics.TrackEvent("Share Game", Application.platform.ToString(), "Share Button Singleplayer Tapped");
                SetupShare(false);
            }
            else
            {
                Game.game.googleAnalytics.analytics.TrackEvent("Share Game", Application.platform.ToString(), "Share Button Multiplayer Tapped");
                SetupShare(true);
            }
        }

        void SetupShare(bool isMultiplayer)
        {
            // A scene without an id gets a new GUID so CreateNewSaveGame below has one to use.
            if(Game.game.GetCurrentSceneId() == null)
            {
                Game.game.SetCurrentSceneId(System.Guid.NewGuid().ToString());
            }

            SaveGame snapshot = Game.game.saveGameController.GetLastSnapshot();

            // ReferenceEquals tests the bare reference, ignoring any == overload SaveGame may
            // define.
            if(object.ReferenceEquals(snapshot, null))
            {
                snapshot = Game.game.saveGameController.CreateNewSaveGame(Game.game.GetCurrentSceneId());
            }

            snapshot.isMultiplayer = isMultiplayer;
            // Records the playable asset count at share time, the same count
            // IsShareMultiplayerAllowed checks.
            snapshot.playableAssetCount = Game.game.assets.playableAssets.Count;

            // Goes through the creator UI's shareController reference rather than this.
            Game.game.GetCreatorUI().shareController.snapshot = snapshot;
            Game.game.GetCreatorUI().shareController.gameObject.SetActive(true);
            Game.game.GetCreatorUI().shareController.GetScreenshots();
        }

        public bool IsShareSingleplayerAllowed()
        {
            // Singleplayer sharing is allowed only in the editorVictory substate.
            return Game.game.gui.guiSubState == GuiSubState.editorVictory;
        }

        public bool IsShareMultiplayerAllowed()
        {
            // Multiplayer needs at least two playable assets; with one or none it is refused.
            return Game.game.assets.playableAssets.Count > 1;
        }
    }
}
