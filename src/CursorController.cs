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

		// The cursor is only locked in the two play substates, with the bird's-eye camera inactive,
		// no pause menu, and a movable player asset if one exists.
		var showCursor = Game.game.gui.guiSubState != GuiSubState.playPlay && Game.game.gui.guiSubState != GuiSubState.editorPlay;
		showCursor = showCursor || Game.game.controls.cameras.playerCameraBirdview.gameObject.activeSelf;
		showCursor = showCursor || Game.game.pauseMenuOpen;
		if (Game.game.assets.currentPlayerAsset)
			showCursor = showCursor || !Game.game.assets.currentPlayerAsset.moveable;
		if (showCursor)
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
