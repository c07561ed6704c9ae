using UnityEngine;

/// <summary>
/// Checkpoint to pass in time: each one gives the level timer 20 more seconds. The first time the
/// local player's own networked asset leaves the trigger during play it counts as passed, and the
/// game is won once no checkpoint is left unpassed. Running out of time fails through the controls
/// that run the timer.
/// </summary>
public class X_WinWhenPassedInTime : X_Power
{
    private const float TIME_PER_CHECKPOINT = 20f;

    public bool IsPassed { get; private set; }

    public override void Initialization(Game game, X_Asset asset)
    {
        base.Initialization(game, asset);
        game.gui.guiPlay.guiIngame.SetTimerDuration(TIME_PER_CHECKPOINT, true);
    }

    public override void Recycle()
    {
        base.Recycle();
        IsPassed = false;
    }

    public override void OnRestoreSnapshot()
    {
        base.OnRestoreSnapshot();
        IsPassed = false;
    }

    public override void OnTriggerExit(Collider hit)
    {
        X_Asset hitAsset = hit.GetComponent<X_Asset>();
        if (!hitAsset || !hitAsset.networking) return;

        if (hitAsset.networking.isMine && hitAsset.networking.IsPlayer)
        {
            Passed();
        }
    }

    public void Passed()
    {
        if (IsPassed) return;
        if (game.gui.guiSubState != GuiSubState.playPlay && game.gui.guiSubState != GuiSubState.editorPlay) return;

        IsPassed = true;

        // Like X_ScoreWhenPassed, the dead model marks the checkpoint as passed.
        if (asset._animation.modelDead)
        {
            asset._animation.SwitchModel(asset._animation.modelDead);
        }

        game.controls.gameMechanics.CheckMoreAssetsNotPassedYetBeforeWinFail(true);
    }

    public override void OnRemove()
    {
        base.OnRemove();
        game.gui.guiPlay.guiIngame.SetTimerDuration(-TIME_PER_CHECKPOINT, true);
    }
}
