/*
 * Opens the slingloaded draft and plays it with the slingshot as the player asset, sets the score
 * to 50, then presses above the slingshot, pulls away and releases, and checks the shot's flight
 * and the score.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Start;

// The slingshot's controls: a press on the slingshot charges the shot stacked in it, the release shoots it.
public class SlingshotTests
{
    [Fact]
    public void APressOnTheSlingshotChargesItsStackedShotAndTheReleaseShootsItForPoints()
    {
        OpenDraft("slingloaded");
        Run("tap Canvas/GUIEditor/EditorButtons/HandlerButtons/EditorPlayButton", "wait 2");
        Game game = Game.game;
        X_Slingshot slingshot = game.assets.assets.OfType<X_Slingshot>().Single();
        X_TreasureBarrel shot = game.assets.assets.OfType<X_TreasureBarrel>().Single();
        Assert.True(slingshot.isInitialized);
        Assert.Equal(GuiSubState.editorPlay, game.gui.guiSubState);
        Assert.Same(slingshot, game.assets.currentPlayerAsset);
        game.gui.guiPlay.guiIngame.SetScore(50);
        // The press point is the screen position one unit above the slingshot.
        Vector3 at = Camera.main.WorldToScreenPoint(slingshot.transform.position + Vector3.up);

        // The pull moves 150 pixels left and 100 down over 10 steps.
        Run($"press {at.x} {at.y}", $"move {at.x - 150} {at.y - 100} 10", "frames 5");
        Assert.True(shot.gameObject.activeSelf);
        Run("release", "frames 10");

        Assert.Empty(slingshot.slingshotStackingHolder.stackedItems);
        Assert.True(shot.transform.position.x > slingshot.transform.position.x);
        // The score goes from the 50 set above to 40, a change of 10.
        Assert.Equal(40f, game.gui.guiPlay.guiIngame.score);
    }
}
