/*
 * Opens the info overlay with the configured icon, title, text and button label, tagged
 * "wipeAssets"; Initialization must supply the game first.
 */
using UnityEngine;

public class WipeAssets : MonoBehaviour {

    private Game game;
    public Sprite wipeAssetsIcon;
    public string title;
    public string text;
    public string buttonText;

    public void Initialization(Game game)
    {
        this.game = game;
    }

    public void PressedWipeAssets()
    {
        game.gui.infosOverlay.ShowInfosOverlay(wipeAssetsIcon, title, text, buttonText, "wipeAssets");
    }
}
