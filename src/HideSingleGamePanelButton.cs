/*
 * A button that runs a one-shot callback when clicked, then leaves the main menu's play-pause
 * substate by entering the main menu state again.
 */
using UnityEngine;
using UnityEngine.UI;

public class HideSingleGamePanelButton : TalnovoButton {

	public delegate void _Callback();
	public _Callback _callback;

	public HideSingleGamePanelButton() {

	}

	public override void OnClick() {
		base.OnClick();
		if (_callback != null) {
			_callback();
			// The callback is cleared so that it runs only once.
			_callback = null;
		}
		if (game.gui.guiState.Equals(GuiState.mainMenu) && game.gui.guiSubState.Equals(GuiSubState.playPause)) {
			game.gui.ChangeState(GuiState.mainMenu, false);
		}
	}


}
