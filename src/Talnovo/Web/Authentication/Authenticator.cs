using UnityEngine;

namespace Talnovo.Web.Authentication
{
    /// <summary>
    /// Tells whether the user is signed in: the user token is kept in PlayerPrefs under
    /// "user_token", where the share form reads it for its upload.
    /// </summary>
    public class Authenticator : MonoBehaviour
    {
        private const string USER_TOKEN_KEY = "user_token";

        private Game game;

        public void Initialization(Game game)
        {
            this.game = game;
        }

        public static bool HasUserToken()
        {
            return !string.IsNullOrEmpty(PlayerPrefs.GetString(USER_TOKEN_KEY));
        }
    }
}
