/*
 * A click restores the newest save snapshot into the scene and then switches the GUI to the pause
 * sub-state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuickCommentButton : TalnovoButton
{
	public override void OnClick()
	{
		// Read from the static instance, so the click does not depend on Initialization having
		// run.
		game = Game.game;
		base.OnClick();
		RestoreSnapshot();
		game.gui.ChangeSubState(GuiSubState.playPause);
	}

	private void RestoreSnapshot()
	{
		List<SaveGame> snapshots = game.saveGameController.GetSnapshots();
		// With no snapshots the restore is skipped, but the pause still happens.
		if(snapshots.Count > 0)
		{
			SaveGame saveGameState = snapshots[snapshots.Count - 1];
			game.saveGameController.SetSnapshot(saveGameState);
			game.sceneController.RestoreSnapshot(saveGameState);
		}
	}
}
