/*
 * Handlers for the utility menu buttons, each acting through game.gui or game.assets;
 * Initialization passes game on to the share and grid buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class UtilityButtons : Panel
{
    private Game game;
    public ShareSceneButton shareSceneButton;
    public GridButton gridButton;

    public void Initialization(Game game)
    {
        this.game = game;

        shareSceneButton.Initialization(game);
        gridButton.Initialization(game);
    }

    public void PressedScenes()
    {
        // Unlike PressedResume, this activates the editor buttons before the editor is displayed.
        ResetEditorButtons();

        game.gui.GetGuiEditor().DisplayEditor();
    }

    public void PressedSave()
    {
    }

    public void PressedShare()
    {
    }

    public void PressedRestart()
    {
        game.assets.RemoveAllAssets( true );

        // Reset returns the overlay, and its confirm button then loses every listener.
        game.gui.alertOverlay.Reset().confirmButton.onClick.RemoveAllListeners();
    }

    public void PressedResume()
    {
        game.gui.GetGuiEditor().DisplayEditor();
    }

    void ResetEditorButtons()
    {
        game.gui.GetGuiEditor().editorButtons.gameObject.SetActive( true );
    }

    public void PressedCollection()
    {
        game.gui.OpenCollection();
    }

    public void PressedTalnovoCom()
    {
        // Opens the page in the system browser through Application.OpenURL.
        Application.OpenURL( "https://gamestudio.example" );
    }
}
