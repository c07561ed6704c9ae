/*
 * Sends the user from the main menu to the registration menu. It points the login cancel button
 * back to the main menu, switches to the user state, and sets the same three one-time callbacks,
 * each of which returns to the main menu and clears them all. It then hides the login menu and
 * fades in the register menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class TriggerRegistrationButton : TalnovoButton
{
    public override void OnClick()
    {
        base.OnClick();

        game.gui.login.loginMenu.loginMenuPanels.loginMenuCancelButton
                .SetCallingState( GuiSubState.empty, GuiState.mainMenu );

        game.gui.ChangeState( GuiState.user, false );

        // The callbacks are set before the menu is shown, so whichever flow finishes first finds
        // its callback ready.
        game.gui.register.additionalRegisterCallback = delegate () {
            game.gui.register.registerMenu.FadeOut( 0 );
            game.gui.ChangeState( GuiState.mainMenu, false );

            game.gui.register.additionalRegisterCallback = null;
            game.gui.login.additionalLoginCallback = null;
            game.gui.login.facebookLogin.additionalFacebookLoginCallback = null;
        };

        game.gui.login.additionalLoginCallback = delegate () {
            game.gui.login.loginMenu.FadeOut( 0 );
            game.gui.ChangeState( GuiState.mainMenu, false );

            game.gui.login.additionalLoginCallback = null;
            game.gui.register.additionalRegisterCallback = null;
            game.gui.login.facebookLogin.additionalFacebookLoginCallback = null;
        };

        game.gui.login.facebookLogin.additionalFacebookLoginCallback = delegate () {
            game.gui.login.loginMenu.FadeOut( 0 );
            game.gui.ChangeState( GuiState.mainMenu, false );

            game.gui.login.additionalLoginCallback = null;
            game.gui.register.additionalRegisterCallback = null;
            game.gui.login.facebookLogin.additionalFacebookLoginCallback = null;
        };

        // Hidden so that only the registration menu shows.
        game.gui.login.loginMenu.FadeOut( 0 );

        game.gui.register.registerMenu.FadeIn( 1 );
    }
}
