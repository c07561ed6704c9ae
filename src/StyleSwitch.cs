/*
 * Deselects any asset, then opens the context menu on its styles page.
 */
using UnityEngine;

public class StyleSwitch : MonoBehaviour {

    public void SwitchStyle()
    {
        Game.game.controls.selectAndDrag.SelectAsset(null);
        Game.game.gui.GetContextMenu().Show();
        Game.game.gui.GetContextMenu().ShowStylesMenu();
    }
}
