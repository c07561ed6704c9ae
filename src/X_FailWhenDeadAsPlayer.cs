/*
 * Reports failure on death only when this asset is the currently controlled player.
 */
using UnityEngine;

public class X_FailWhenDeadAsPlayer : X_FailWhenDead
{
	public override void OnDead ()
	{
		if (asset == game.assets.currentPlayerAsset)
		{
			game.gui.CallFailure(string.Empty);
		}
	}

}
