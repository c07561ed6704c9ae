using UnityEngine;

/// <summary>
/// Defend-to-win power of a wave spawner: entering play starts the level timer with defendDuration
/// more seconds, and if the carrying asset is still standing when the timer has run out, the game is
/// won.
/// </summary>
public class X_WinWhenDefended : X_Power
{
    public float defendDuration = 60f;

    private bool defended;

    public override void Initialization(Game game, X_Asset asset)
    {
        base.Initialization(game, asset);
        game.gui.guiPlay.guiIngame.SetTimerDuration(defendDuration, true);
    }

    public override void OnSubStateChangeSpecific(GuiSubState subState)
    {
        base.OnSubStateChangeSpecific(subState);

        if (subState == GuiSubState.playPlay || subState == GuiSubState.editorPlay)
        {
            defended = false;
            game.gui.guiPlay.guiIngame.StartTimer();
        }
    }

    public override void Loop()
    {
        base.Loop();

        if (defended || asset.isDead) return;
        if (game.gui.guiSubState != GuiSubState.playPlay && game.gui.guiSubState != GuiSubState.editorPlay) return;
        if (game.gui.guiPlay.guiIngame.timer > 0) return;

        defended = true;
        game.gui.guiPlay.guiIngame.StopTimer();
        game.gui.CallVictory(string.Empty);
    }

    public override void OnRemove()
    {
        base.OnRemove();
        game.gui.guiPlay.guiIngame.SetTimerDuration(-defendDuration, true);
    }
}
