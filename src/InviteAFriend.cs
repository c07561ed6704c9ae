/*
 * Runs the invite-a-friend form. Initialization picks the production or staging endpoint and wires
 * the email autocomplete and the submit button. Submitting needs a scene post id from SetScene;
 * without one the form is reset and an error alert shown. A logged-out user is sent into the login
 * menu, where the login, facebookLogin and register callbacks restore the GUI and then send the
 * invite. A logged-in user sends it directly. SendInviteRequestRoutine checks connectivity, posts
 * the fields with the user's token and on success shows a confirmation before resetting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Talnovo.UI.Localization;

public class InviteAFriend : Panel
{
    Game game;
    public PostFormInputField friendEmailField;
    public PostFormInputField friendMessageField;
    public TalnovoButton submitButton;
    public List<PostFormInputField> friendEmailFields = new List<PostFormInputField>();
    string url;

    public InviteAFriendPanel inviteAFriendPanel;
    public ConfirmationPanel confirmationPanel;
    public SelectInputFieldButton friendEmailFieldSelectButton;
    public SelectInputFieldButton friendMessageFieldSelectButton;
    public AutoCompleteList friendEmailAutoCompleteList;
    /// <summary>
    /// Tracks the running user search so that a new request can cancel the previous one first.
    /// </summary>
    IEnumerator emailFieldAutocompleteRoutine;
    /// <summary>
    /// -1 means no scene is set; Reset restores it, and the submit handler refuses to send in that
    /// state.
    /// </summary>
    int scenePostId = -1;

    GuiState callingState = GuiState.empty;
    /// <summary>
    /// Saved when the login detour begins; ResetLoginFlow and a successful send both return to it.
    /// If no detour happened, it still holds its earlier value, initially GuiSubState.empty.
    /// </summary>
    GuiSubState callingSubState = GuiSubState.empty;

    /// <summary>
    /// Must run before the form is used; it also initializes the three child buttons with the same
    /// game.
    /// </summary>
    public void Initialization(Game game)
    {
        this.game = game;
        url = "https://service.example/api/invite-a-friend/";
        // Debug builds post to the staging endpoint instead.
        if (Debug.isDebugBuild) url = "http://stage.service.example/api/invite-a-friend/";

        submitButton.Initialization(game);
        friendEmailFieldSelectButton.Initialization(game);
        friendMessageFieldSelectButton.Initialization(game);

        // The callback does nothing while the email field is unfocused; otherwise it cancels any
        // running search and starts one for the field's current text.
        friendEmailAutoCompleteList.Initialization(game, friendEmailField.inputField, delegate ()
        {
            if (friendEmailField.inputField.isFocused)
            {
                if (emailFieldAutocompleteRoutine != null) game.StopCoroutine(emailFieldAutocompleteRoutine);
                emailFieldAutocompleteRoutine = EmailFieldAutocompleteRoutine(friendEmailField.inputField.text);
                game.StartCoroutine(emailFieldAutocompleteRoutine);
            }
        });

        submitButton.button.onClick.AddListener(delegate ()
        {
            // Disabled at once so repeated clicks cannot send twice; Reset, the no-connection path
            // and a failed request enable it again.
            submitButton.button.interactable = false;
            if (scenePostId == -1)
            {
                Reset().Hide();
                game.gui.alertOverlay.Reset().SetupForNotification().SetTitle(LocalizationManager.instance.GetLocalizedValue("tkey_generic_error")).SetMessage(LocalizationManager.instance.GetLocalizedValue("tkey_please_try_again")).FadeIn(1.0f);
            }
            else
            {
                // Each callback registered below calls ResetLoginFlow, which clears all three
                // callbacks, before it sends, so only the first of them to fire sends the invite.
                if (!game.IsUserLoggedIn())
                {
                    callingState = game.gui.guiState;
                    callingSubState = game.gui.guiSubState;

                    // Points the login menu's cancel button back at the current sub-state.
                    game.gui.login.loginMenu.loginMenuPanels.loginMenuCancelButton.SetCallingState(game.gui.GetSubState(), GuiState.empty);
                    game.gui.login.loginMenu.loginMenuPanels.SetTitle(LocalizationManager.instance.GetLocalizedValue("tkey_challenge_your_friends"));

                    game.gui.login.loginMenu.loginMenuPanels.messageHolder.message.SetMessage(LocalizationManager.instance.GetLocalizedValue("tkey_create_account_friends"));
                    game.gui.login.loginMenu.loginMenuPanels.messageHolder.Show();

                    game.gui.login.SetAdditionalLoginCallback(delegate ()
                    {
                        ResetLoginFlow();

                        game.gui.login.loginMenu.FadeOut(0f);

                        // scenePostId is read when the callback runs, not when it is registered,
                        // so a later SetScene changes what gets sent.
                        game.StartCoroutine(SendInviteRequestRoutine(scenePostId));
                    });
                    game.gui.login.facebookLogin.SetAdditionalFacebookLoginCallback(delegate ()
                    {
                        ResetLoginFlow();

                        game.gui.login.loginMenu.FadeOut(0f);

                        game.StartCoroutine(SendInviteRequestRoutine(scenePostId));
                    });
                    game.gui.register.SetAdditionalRegisterCallback(delegate ()
                    {
                        ResetLoginFlow();

                        game.gui.register.registerMenu.FadeOut(0f);

                        game.StartCoroutine(SendInviteRequestRoutine(scenePostId));
                    });

                    game.gui.ChangeState(GuiState.user);
                    game.gui.login.loginMenu.FadeIn(1.0f);
                    game.gui.login.loginMenu.loginMenuPanels.FadeIn(1.0f);
                    // Leaves the button disabled; only one of the callbacks above sends the
                    // invite.
                    return;
                }
                game.StartCoroutine(SendInviteRequestRoutine(scenePostId));
            }
        });
    }

    /// <summary>
    /// Runs the user search through ReturnDataCoroutine and fills the list with the matching
    /// strings; every exit path stops the loading indicator.
    /// </summary>
    IEnumerator EmailFieldAutocompleteRoutine(string keyword)
    {
        ReturnDataCoroutine getUsersRoutine = new ReturnDataCoroutine(this.game, game.users.SearchUser(keyword));
        yield return getUsersRoutine.coroutine;

        // A null result empties and hides the list.
        if (getUsersRoutine.result == null)
        {
            friendEmailAutoCompleteList.ClearAllResults();
            friendEmailAutoCompleteList.gameObject.SetActive(false);
            friendEmailAutoCompleteList.loadingHolder.StopLoading();
            yield break;
        }
        UserSearchResults userSearchResults = (UserSearchResults)getUsersRoutine.result;
        if (userSearchResults == null)
        {
            friendEmailAutoCompleteList.loadingHolder.StopLoading();
            yield break;
        }
        friendEmailAutoCompleteList.ClearAllResults();
        // With no matches the list is hidden, and the loop below adds nothing.
        if (userSearchResults.results.Length == 0)
        {
            friendEmailAutoCompleteList.loadingHolder.StopLoading();
            friendEmailAutoCompleteList.gameObject.SetActive(false);
        }

        foreach (string user in userSearchResults.results)
        {
            friendEmailAutoCompleteList.AddResult(user);
        }
        friendEmailAutoCompleteList.loadingHolder.StopLoading();
    }

    /// <summary>
    /// Ends the login detour: it clears the three callbacks so a later login cannot send again,
    /// returns to the saved sub-state, restores the login menu's title and message, and clears the
    /// user GUI callback.
    /// </summary>
    void ResetLoginFlow()
    {
        game.gui.login.SetAdditionalLoginCallback(null);
        game.gui.login.facebookLogin.SetAdditionalFacebookLoginCallback(null);
        game.gui.register.SetAdditionalRegisterCallback(null);

        game.gui.ChangeSubState(callingSubState);

        game.gui.login.loginMenu.loginMenuPanels.ResetTitle();

        game.gui.login.loginMenu.loginMenuPanels.messageHolder.message.ResetMessage();
        game.gui.login.loginMenu.loginMenuPanels.messageHolder.Hide();

        game.gui.guiUser.callback = null;
    }

    /// <summary>
    /// Must be called before submitting; otherwise the submit handler treats the form as having no
    /// scene.
    /// </summary>
    public void SetScene(int scenePostId)
    {
        this.scenePostId = scenePostId;
    }

    /// <summary>
    /// The post id comes in as a parameter, but the email and message are read from the fields at
    /// send time.
    /// </summary>
    public IEnumerator SendInviteRequestRoutine(int scenePostId)
    {
        // Started by name on gui; its outcome is read afterwards from hasInternetConnection.
        yield return game.gui.StartCoroutine("CheckInternetConnection", Game.checkConnectionUrl);

        if (game.gui.hasInternetConnection == false)
        {
            game.gui.alertOverlay.Reset().SetupForNotification().SetTitle(LocalizationManager.instance.GetLocalizedValue("tkey_no_connection")).SetMessage(LocalizationManager.instance.GetLocalizedValue("tkey_check_internet_connection")).FadeIn(1);
            submitButton.button.interactable = true;
            yield break;
        }

        WWWForm uploadForm = new WWWForm();
        // Needs a logged-in user, because the token comes from GetCurrentUser.
        uploadForm.AddField("long_term_token", game.GetCurrentUser().longTermToken);
        uploadForm.AddField("email", friendEmailField.inputField.text);
        uploadForm.AddField("message", friendMessageField.inputField.text);
        uploadForm.AddField("scene_post_id", scenePostId);
        uploadForm.AddField("app_version", Game.assetBundleVersion);

        WWW www = new WWW(url, uploadForm);
        yield return www;

        Debug.Log("Response received.");
        Debug.Log(www.text);

        if (www.error == null)
        {
            string response = www.text;
            confirmationPanel.FadeIn(1.0f);
            // The confirmation stays up for one second, then the GUI returns to the saved
            // sub-state and the form is reset and hidden.
            yield return new WaitForSeconds(1);
            game.gui.ChangeSubState(callingSubState);
            Reset().FadeOut(0);
        }
        else
        {
            Debug.Log("There was an error.");
            submitButton.button.interactable = true;
        }
        // Runs on both the success and the error path.
        www.Dispose();
        www = null;
    }

    /// <summary>
    /// Hides the confirmation, empties both fields, unsets the scene and enables submit again; it
    /// returns this so Hide or FadeOut can be chained.
    /// </summary>
    public InviteAFriend Reset()
    {
        confirmationPanel.FadeOut(0);
        friendEmailField.inputField.text = string.Empty;
        friendMessageField.inputField.text = string.Empty;
        scenePostId = -1;
        submitButton.button.interactable = true;
        return this;
    }

    /// <summary>
    /// Closing the panel also discards the typed text and the scene id.
    /// </summary>
    public void PressedResume()
    {
        Reset().Hide();
    }


}
