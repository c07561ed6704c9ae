using UnityEngine;

/// <summary>
/// This is a level 2 asset with custom methods.
/// </summary>
public class X_Dummy : X_Asset {

	//This runs in Initialize() in the base class X_Asset at the end.
	private Renderer _renderer;
	/// <summary>
	/// Uses the first renderer found in the children.
	/// </summary>
	protected override void InitializationChild(){
		_renderer = GetComponentInChildren<Renderer>();
	}

	//This runs in Update() in the base class X_Asset at the end.
	protected override void UpdateChild(){
		// Visible while building and hidden during play.
		_renderer.enabled = (game.gui.guiState != GuiState.play);
	}
}
