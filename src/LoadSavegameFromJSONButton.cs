/*
 * Loads a scene from the JSON in jsonString. It clears the loaded bundles, the assets and the
 * inventory, switches to offline mode and to the editor, and then restores the save.
 */
using Talnovo.Multiplayer;
using UnityEngine;
using UnityEngine.UI;

public class LoadSavegameFromJSONButton : TalnovoButton {

    public LoadSavegameFromJSON loadPanel;

    public string jsonString;

    public override void OnClick() {
        base.OnClick();

        // On each click, Game is looked up through the _Game object, which replaces any reference
        // set earlier.
        game = GameObject.Find("_Game").GetComponent<Game>();

		Debug.Log(jsonString);

        SaveGame saveGame = JsonUtility.FromJson<SaveGame>(jsonString);

		game.assets.talnovoAssetBundles.UnloadLoadedItems().ClearLoadedItems();
		game.assets.RemoveAllAssets(false);
		game.gui.GetGuiEditor().editorButtons.inventory.ClearAssetInventory();
		
		PhotonConnect.StartOfflineMode();
		game.gui.ChangeState(GuiState.editor, false);
		game.SetCurrentSceneId(saveGame.id);
		game.saveGameController.RestoreFromSaveGame(saveGame);
	}
}
