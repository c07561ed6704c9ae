/*
 * Attempts to sign the user in at most once, guarded by a flag on CurrentUser.currentUser. If a
 * connectivity check succeeds and a long-term token is stored, it posts that token to the
 * authentication endpoint; otherwise it restores a saved local user or creates and saves a new one
 * keyed by the device identifier. PostCallback logs an error reply, while a user reply stores the
 * returned token and, when Core.CheckLongTermToken accepts it, makes that user current and sends
 * an analytics event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Analytics;
using Talnovo.ErrorHandling;

public class AutoLogin : PostForm
{
    public override void Initialization (Game game)
    {
        base.Initialization (game);

        url = "https://accounts.example/account/authenticate/";
        // Debug builds point at the staging endpoint instead.
        if (Debug.isDebugBuild) {
            url = "http://stage.accounts.example/account/authenticate/";
        }

        DoAutoLogin ();

        // Re-applies a user already present with the false flag; this does not wait for the login
        // coroutine started above.
        if (game.GetCurrentUser () != null) {
            game.SetCurrentUser (game.GetCurrentUser (), false);
        }
    }

    void DoAutoLogin ()
    {
        if (CurrentUser.currentUser.GetAlreadyTriedToLogin ()) {
            return;
        }

        // The flag is set before the coroutine starts, so a second Initialization returns early
        // instead of starting another attempt.
        CurrentUser.currentUser.SetAlreadyTriedToLogin (true);

        StartCoroutine ("AutoLoginRoutine");
    }

    IEnumerator AutoLoginRoutine ()
    {
        // Waits for the GUI's connectivity check against the login URL before reading
        // hasInternetConnection.
        yield return game.gui.StartCoroutine ("CheckInternetConnection", url);

        if (game.gui.hasInternetConnection && PlayerPrefs.HasKey ("LongTermToken")) {
            Debug.Log ("[User Controller] Has long term token.");
            string longTermToken = PlayerPrefs.GetString ("LongTermToken");
            SetFields (new PostFormField[] { new PostFormField ("long_term_token", longTermToken) });
            SubmitForm ();
        } else {
            Debug.Log ("Check player prefs");
            // Without a connection or a token, a previously saved local user is restored with the
            // true flag.
            if (PlayerPrefs.HasKey ("LocalUserData")) {
                Debug.Log ("[User Controller] Has local user data.");
                game.SetCurrentUser (JsonUtility.FromJson<UserData> (PlayerPrefs.GetString ("LocalUserData")), true);
                Debug.Log (JsonUtility.ToJson (game.GetCurrentUser ()));
            } else {
                Debug.Log ("[User Controller] Setting local user data.");
                // First run: a local user with id -1 and the device identifier as username is
                // created and saved, so later runs take the branch above.
                UserData userData = new UserData ();
                userData.type = "local";
                userData.username = SystemInfo.deviceUniqueIdentifier;
                userData.id = -1;
                game.SetCurrentUser (userData, true);
                PlayerPrefs.SetString ("LocalUserData", JsonUtility.ToJson (userData));
            }
        }

        CurrentUser.currentUser.SetAlreadyTriedToLogin (true);
    }

    protected override PostForm PostCallback (string response)
    {
        // The reply is first read as UserData only to inspect its type field; an error reply is
        // then parsed again as TalnovoError.
        UserData userData = JsonUtility.FromJson<UserData> (response);
        if (userData.type == "TalnovoError") {
            TalnovoError talnovoError = JsonUtility.FromJson<TalnovoError> (response);
            Debug.Log (talnovoError.message);
        } else if (userData.type == "UserData") {
            if (formMessage != null) {
                formMessage.HideMessage ();
            }
            // The token is saved before it is checked, so it replaces the stored one even if the
            // check below fails.
            PlayerPrefs.SetString ("LongTermToken", userData.longTermToken);
            if (Core.CheckLongTermToken (userData.longTermToken)) {
                Debug.Log ("[User Controller] Set current user based on long term token.");
                game.SetCurrentUser (userData, false);
                Analytics.CustomEvent ("UserAutoLogin", new Dictionary <string, object> {
                    { "username", userData.username}
                });
            }
        }

        return this;
    }
}
