/*
 * Awards a big point bonus the first time the local player's object leaves this asset's trigger
 * during play, and switches the asset to its dead model. Adding the power extends the in-game
 * timer by 20 seconds, and removing it takes the 20 back. Recycle and snapshot restore clear the
 * passed flag, so the asset can score again.
 */
using UnityEngine;
using Talnovo.Multiplayer;

public class X_ScoreWhenPassed : X_Power
{
    private bool passed = false;

	public override void Initialization(Game game, X_Asset asset)
    {
		base.Initialization (game, asset);
		game.gui.guiPlay.guiIngame.SetTimerDuration(20f, true);

	}

	public override void Recycle() 
	{	
		base.Recycle ();
        passed = false;
	}

	public override void OnRestoreSnapshot() 
	{
		base.OnRestoreSnapshot ();
        passed = false;
	}

	public override void OnTriggerExit(Collider hit)
    {
		X_Asset hitAsset = hit.GetComponent<X_Asset>();

        if (!hitAsset || !hitAsset.networking) return;

        // Only the locally owned player counts, so each client scores its own pass.
        if (hitAsset.networking && hitAsset.networking.isMine && hitAsset.networking.IsPlayer) {
            Passed();
        }
    }
    
    /// <summary>
    /// Returns -1 when check lies ahead along this asset's forward axis, and 1 when it is behind or
    /// exactly level.
    /// </summary>
    public int CheckInFrontOrBehindOf(Transform check)
    {
        Vector3 posDifferenceNormalized = (check.position - this.asset.transform.position).normalized;

        if(Vector3.Dot(posDifferenceNormalized, this.asset.transform.forward) > 0) {
            return -1;
        } else {
            return 1;
        }
    }

	public void Passed()
	{
        if (game.gui.guiSubState == GuiSubState.playPlay || game.gui.guiSubState == GuiSubState.editorPlay)
		{
			if (!passed)
			{
				passed = true;

                asset._animation.SwitchModel(asset._animation.modelDead);

                // The marker changes in any play sub-state, but points are given only in the full
                // play state.
                if (game.gui.guiState == GuiState.play)
				{
					game.controls.gameMechanics.DoPoinzBig (200);
				}

			}
		}
	}

    public override void OnRemove()
    {
        base.OnRemove();

        game.gui.guiPlay.guiIngame.SetTimerDuration(-20f, true);
    }
}
