/*
 * Sends the user from the main menu to the login menu. It points the login cancel button back to
 * the main menu, switches the GUI state to user, and sets one-time callbacks for login, the
 * facebookLogin path and registration. Each callback closes its menu, returns to the main menu and
 * clears all three. The register menu is then hidden and the login menu fades in.
 */
using UnityEngine;
using UnityEngine.UI;

public class TriggerLoginButton : TalnovoButton
{
    public override void OnClick()
    {
        base.OnClick();

        game.gui.login.loginMenu.loginMenuPanels.loginMenuCancelButton
                .SetCallingState( GuiSubState.empty, GuiState.mainMenu );

        game.gui.ChangeState( GuiState.user, false );

        // Each callback clears all three, so whichever finishes first leaves none behind for a
        // later login or registration.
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

        game.gui.register.additionalRegisterCallback = delegate () {
            game.gui.register.registerMenu.FadeOut( 0 );
            game.gui.ChangeState( GuiState.mainMenu, false );

            game.gui.register.additionalRegisterCallback = null;
            game.gui.login.additionalLoginCallback = null;
            game.gui.login.facebookLogin.additionalFacebookLoginCallback = null;
        };

        // Hidden so that only the login menu shows, even when this button is reached from
        // registration.
        game.gui.register.registerMenu.FadeOut( 0 );

        game.gui.login.loginMenu.loginMenuPanels.Show();
        game.gui.login.loginMenu.FadeIn( 1 );
    }
}
