using Talnovo.ErrorHandling;
using UnityEngine;

/// <summary>
/// The creator's login and register forms: the server answers both with the signed-in user, who
/// becomes the game's user; the token is kept in PlayerPrefs under "user_token", where
/// Authenticator and the share form read it. An error reply is shown in the form's message.
/// </summary>
public class CreatorAccountController : CreatorUserController
{
    public override void OnError(TalnovoError error)
    {
        formMessage.SetMessage(error.message).ShowFormMessage();
    }

    public override void OnSuccess(object result)
    {
        Game.game.talnovoUserWrapper = JsonUtility.FromJson<TalnovoUserWrapper>((string)result);
        PlayerPrefs.SetString("user_token", Game.game.talnovoUserWrapper.userToken);
    }
}
