/*
 * At Awake, signs on with a long-term token stored in PlayerPrefs. With a token, it posts the
 * token to url and checks the reply. Without one, or when the reply fails the checks, the login
 * menu fades in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UserController : PostForm
{
    public Panel loginMenu;

    void Awake()
    {
        if ( PlayerPrefs.HasKey ("LongTermToken") )
        {
            // Started by name, so stopping by the same name first ends any run already in
            // progress.
            StopCoroutine( "TokenSignOn" );
            StartCoroutine( "TokenSignOn", PlayerPrefs.GetString ("LongTermToken") );
        }
        else
        {
            // display login window
            loginMenu.FadeIn( 1 );
        }
    }

    IEnumerator TokenSignOn( string longTermToken )
    {
        WWWForm form = new WWWForm();

        form.AddField("long_term_token", longTermToken);

        // url is inherited from PostForm.
        WWW www = new WWW( url, form );

        Debug.Log( "Posted" );

        yield return www;
        string response = www.text;

        // The text is read before Dispose, since the response is released afterwards.
        www.Dispose();
        www = null;

        SignOnCallback( response );
    }

    void SignOnCallback( string response )
    {
        UserData userData = null;
        // JsonUtility.FromJson throws ArgumentException on malformed JSON. Catching it leaves
        // userData null, so the fallback below applies.
        try { userData = JsonUtility.FromJson<UserData>( response ); } catch ( System.ArgumentException ) { }

        // If the response is not valid JSON, the type is not "UserData" or the
        // token check fails, the login menu is shown.
        if ( userData != null && userData.type == "UserData" )
        {
            if ( Core.CheckLongTermToken( userData.longTermToken ) )
            {
                loginMenu.FadeOut( 0 );
                return;
            }
        }

        loginMenu.FadeIn( 1 );
    }
}
