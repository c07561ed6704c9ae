/*
 * On a short click, opens a saved scene in the editor, clearing assets, snapshots and the
 * inventory before it restores the save.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LoadSceneButton : StartSceneButton {

	public LoadSceneButton() {

	}

	public override void Initialization(Game game) {

		base.Initialization(game);
		
    }

	public override void OnClick () {
		if (!isAbleToClick) {
			return;
		}
		base.OnClick();

		// A long click returns here after the base handling, so no scene is loaded.
		if (isLongClick) {
			return;
		}

		game.assets.RemoveAllAssets(false);
		game.saveGameController.ClearSnapshots();
		game.gui.GetGuiEditor().editorButtons.inventory.ClearAssetInventory();

		game.gui.ChangeState(GuiState.editor, false);
		button.interactable = true;

		game.SetCurrentSceneId(saveGame.id);
		game.saveGameController.RestoreFromSaveGame(saveGame);

	}

}
