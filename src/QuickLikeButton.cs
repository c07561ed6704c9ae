/*
 * A click sends a like through the creator UI's game details overlay, then disables this button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Talnovo.Creator.UI;

public class QuickLikeButton : TalnovoButton
{
	public override void Initialization(Game game)
	{
		base.Initialization(game);
	}
	public override void OnClick()
	{
		base.OnClick();
		Game instance = Game.game;
		CreatorUI creatorUI = instance.GetCreatorUI();
		GameDetailsOverlay gameDetailsOverlay = creatorUI.GetGameDetailsOverlay();
		gameDetailsOverlay.Like();
		this.button.interactable = false;
	}

	private void RestoreSnapshot()
	{
		List<SaveGame> snapshots = game.saveGameController.GetSnapshots();
		// For an empty list, Count - 1 is -1 and the clamp yields 0, so the Count check below is
		// what prevents indexing; with three snapshots the index is 2, the newest.
		int index = Mathf.Clamp(snapshots.Count - 1, 0, snapshots.Count - 1);
		SaveGame saveGameState = null;
		if(snapshots.Count > 0)
		{
			saveGameState = snapshots[index];
		}
		if (saveGameState != null)
		{
			game.saveGameController.SetSnapshot(saveGameState);
			game.sceneController.RestoreSnapshot(saveGameState);
		}
	}
}
