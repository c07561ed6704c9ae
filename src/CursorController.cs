using UnityEngine;

public class CursorController : MonoBehaviour
{
	void Awake()
	{
	}

	bool unityEditor = false;

	public void SetCursor()
	{
		// Does nothing until a game with a gui exists.
		if (!Game.game?.gui) return;

		// The names are swapped: hideCursor true means the cursor is shown and free. It is only
		// locked in the two play substates, with the bird's-eye camera inactive, no pause menu,
		// and a movable player asset if one exists.
		var hideCursor = Game.game.gui.guiSubState != GuiSubState.playPlay && Game.game.gui.guiSubState != GuiSubState.editorPlay;
		hideCursor = hideCursor || Game.game.controls.cameras.playerCameraBirdview.gameObject.activeSelf;
		hideCursor = hideCursor || Game.game.pauseMenuOpen;
		if (Game.game.assets.currentPlayerAsset)
			hideCursor = hideCursor || !Game.game.assets.currentPlayerAsset.moveable;
		if (hideCursor)
			ShowCursor();
		else
			HideCursor();
	}

	void ShowCursor()
	{
		// unityEditor is never set true here, so the shown cursor is always confined to the
		// window.
		Cursor.lockState = unityEditor ? CursorLockMode.None : CursorLockMode.Confined;
		Cursor.visible = true;
	}

	void HideCursor()
	{
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
	}

	/// <summary>
	/// Reapplied on focus change because the lock state can be lost while the window is unfocused.
	/// </summary>
	void OnApplicationFocus( bool hasFocus )
	{
		SetCursor();
	}
}
