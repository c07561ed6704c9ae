using UnityEngine;
using Xunit;
using static Start;

// The play mode jobs: a scene saved as a draft (Data/*.json, placeholder assets of the program's classes)
// is opened from the build tab's drafts and played in the editor with the Player's commands.
public class PlayModeTests
{
    const string Play = "tap Canvas/GUIEditor/EditorButtons/HandlerButtons/EditorPlayButton";
    /// <summary>
    /// A drag on the joystick knob; tests repeat it to walk further, with each Walk adding to the
    /// distance.
    /// </summary>
    const string Walk = "drag Knob 200 400";

    // Starts the game as the Player does, with the save among the drafts, and opens it in the editor.
    static Game Open(string save)
    {
        // Unlike the played open of the other play mode tests, this one stops in build mode, and
        // each test presses Play itself.
        OpenDraft(save);
        return Game.game;
    }

    static X_Asset Asset(int id)
    {
        return Game.game.assets.GetAssetById(id);
    }

    [Fact]
    public void ThePlayButtonHandsTheEditorCameraToThePlayersAndStopGoesBack()
    {
        Game game = Open("play");
        Assert.Equal(GuiSubState.editorActive, game.gui.guiSubState);

        Run(Play);

        Assert.Equal(GuiSubState.editorPlay, game.gui.guiSubState);
        Assert.Same(game.controls.cameras.playerCameraBirdview.GetComponent<Camera>(), game.controls.cameras.activeCamera);
        Assert.False(game.controls.cameras.editorCamera.gameObject.activeSelf);

        Run("tap Canvas/GuiEditorPlay/EditorPlayStopButton");

        Assert.Equal(GuiSubState.editorActive, game.gui.guiSubState);
        Assert.True(game.controls.cameras.editorCamera.gameObject.activeSelf);
    }

    [Fact]
    public void TheCharacterSelectionHandsTheChosenCharacterToThePlayer()
    {
        Game game = Open("select");
        Run(Play);
        Assert.True(game.gui.characterSelect.isActiveAndEnabled);

        // Choosing the character and pressing Start is followed by 5 seconds of waiting, so the
        // walk runs only once the game has begun.
        Run("tap Canvas/CharacterSelectMenu/CharacterSelectField(Clone)/Button_PlayerName", "tap Canvas/CharacterSelectMenu/Button_Start", "wait 5", Walk, "frames 10");

        Assert.Same(Asset(438569648), game.assets.currentPlayerAsset);
        Assert.Equal(GuiSubState.editorPlay, game.gui.guiSubState);
        Assert.True(Asset(438569648).transform.position.z > 0.05f);
        // Asset 318034878 is asserted still at the origin, so the walk moved only the character
        // handed to the player.
        Assert.Equal(Vector3.zero, Asset(318034878).transform.position);
    }

    [Fact]
    public void TheKnobWalksTheCharacterOntoAPickupForItsPointsAndPastTheLastCheckpointToWin()
    {
        Game game = Open("play");
        // Two walks reach the pickup, which leaves the knight between z 3 and 5 and adds 10
        // points.
        Run(Play, "wait 2", Walk, Walk, "frames 30");

        Vector3 knight = Asset(878855060).transform.position;
        Assert.InRange(knight.z, 3f, 5f);
        Assert.Equal(0f, knight.x, 2);
        Assert.Equal(0f, knight.y, 2);
        // A picked-up asset is gone from the assets, so GetAssetById returns null for it.
        Assert.Null(Asset(560959706));
        Assert.Equal(10f, game.gui.guiPlay.guiIngame.score);

        // Thirteen more walks carry the knight past the last checkpoint.
        Run(Walk, Walk, Walk, Walk, Walk, Walk, Walk, Walk, Walk, Walk, Walk, Walk, Walk, "frames 30");

        Assert.Equal(GuiSubState.editorVictory, game.gui.guiSubState);
        Assert.Equal("Score: 10", game.gui.guiEditor.guiVictory.scoreText.text);
        Assert.True(game.GetCreatorUI().shareController.IsShareSingleplayerAllowed());
    }

    [Theory]
    [InlineData("car", "drag Gas 300 300")]
    [InlineData("chopper", "hold Button_Jump 0.4")]
    [InlineData("runner", "frames 20")]
    public void TheVehiclesAndTheRunnerGoForwardFromTheirControls(string save, string input)
    {
        Open(save);
        // Each save gets its own input between frame waits, followed by two walks; only forward
        // movement beyond z 0.2 is checked.
        Run(Play, "frames 20", input, "frames 20", Walk, Walk, "frames 10");

        Assert.True(Game.game.assets.currentPlayerAsset.transform.position.z > 0.2f);
    }

    [Fact]
    public void TheRunnerChangesTrackOnASwipeAcrossAFifthOfTheScreen()
    {
        Open("runner");
        // A 450-pixel horizontal swipe from x 700 to 1150, past the fifth of the screen that the
        // test name calls for.
        Run(Play, "frames 20", "swipe 700 540 1150 540");

        // The track change puts the runner at x 0.75.
        Assert.Equal(0.75f, Game.game.assets.currentPlayerAsset.transform.position.x, 2);
    }

    [Fact]
    public void AnEnemyChargesTheNearestCharacterOfAnotherFactionAndHitsItUntilThePlayersDeathFailsTheGame()
    {
        Game game = Open("fight");
        Run(Play, "wait 6");

        // After 6 seconds the orc is beside the knight at x about 2, and the knight is partly
        // hurt, between 20 and 80 hitpoints.
        Assert.InRange(Asset(1785226110).transform.position.x, 1.9f, 2.1f);
        Assert.InRange(Asset(323174240).CurrentHitpoints, 20f, 80f);

        Run("wait 6");

        Assert.True(Asset(323174240).isDead);
        Assert.Equal(GuiSubState.editorFailure, game.gui.guiSubState);
        Assert.True(game.gui.guiEditor.guiFailure.isActiveAndEnabled);
        Assert.Equal("Score: 0", game.gui.guiEditor.guiFailure.scoreText.text);
    }

    [Fact]
    public void EnemiesChargeRoundARockOrStandGuardFacingThePlayer()
    {
        Open("ai");
        Run(Play, "wait 8");

        Vector3 orc = Asset(1649434479).transform.position;
        // Within 3.5 of the origin but off the x = z diagonal, the orc came close by a bent path
        // and not along the straight line.
        Assert.True(orc.magnitude < 3.5f);
        Assert.True(Mathf.Abs(orc.x - orc.z) > 0.5f);
        Assert.Equal(new Vector3(-3f, 0f, 3f), Asset(1346309796).transform.position);
        // The guard stays on its spot, turned to a yaw of 315 degrees.
        Assert.Equal(315f, Asset(1346309796).transform.eulerAngles.y, 1);
    }

    [Fact]
    public void AHitBombExplodesOnItsNeighboursAndPassingAScoringBannerScores()
    {
        Game game = Open("powers");
        // A short attack hold followed by a long one, and then 60 frames for the blast to resolve.
        Run(Play, "hold Button_Attack 0.04", "hold Button_Attack 0.8", "frames 60");

        Assert.Null(Asset(1998961781));
        Assert.True(Asset(786406748).isDead);
        Assert.Equal(200f, Asset(1247235496).CurrentHitpoints);
        // Asset 1247235496 keeps 200 hitpoints, and the score is 50 after the bomb.
        Assert.Equal(50f, game.gui.guiPlay.guiIngame.score);

        Run(Walk, Walk, Walk, Walk, Walk, Walk, Walk, Walk, "frames 30");

        // Eight walks past the scoring banner raise the score from 50 to 250.
        Assert.Equal(250f, game.gui.guiPlay.guiIngame.score);
    }

    [Fact]
    public void DamageSparesTheOwnFactionImmunitiesAndTheInvincibleAndHealingStopsAtTheMaximum()
    {
        Open("fight");
        Run(Play);
        X_FractionAsset knight = (X_FractionAsset)Asset(323174240);
        X_FractionAsset orc = (X_FractionAsset)Asset(1785226110);

        // The knight starts at 100; a hit of 30 from the orc turned to the Good faction leaves
        // that 100 in place, while the Evil orc's hit brings it to 70.
        orc.CustomFraction = Fraction.Good;
        orc.DealDamage(knight, 30f, Vector3.zero, false, 0f);
        Assert.Equal(100f, knight.CurrentHitpoints);

        orc.CustomFraction = Fraction.Evil;
        orc.DealDamage(knight, 30f, Vector3.zero, false, 0f);
        Assert.Equal(70f, knight.CurrentHitpoints);

        // A fire hit against the fire immunity and a plain hit against an invincible knight both
        // leave the 70 in place.
        knight.immunities = new[] { "fire" };
        knight.TakeDamage(30f, "fire", orc);
        knight.invincible = true;
        knight.TakeDamage(30f, "none", orc);
        Assert.Equal(70f, knight.CurrentHitpoints);

        // Healing 50 from 70 stops at 100, not 120.
        knight.GainHealthpoints(50f);
        Assert.Equal(100f, knight.CurrentHitpoints);
    }

    [Fact]
    public void TheScoreAndTheEndCountOnlyInPlayTheScoreNeverGoesBelowZeroAndTheFirstEndStands()
    {
        Game game = Open("play");
        // In build mode, before Play, the points and the victory call have no effect.
        game.controls.gameMechanics.DoPoinzBig(5);
        game.gui.CallVictory();
        Assert.Equal(0f, game.gui.guiPlay.guiIngame.score);
        Assert.Equal(GuiSubState.editorActive, game.gui.guiSubState);

        Run(Play);
        game.controls.gameMechanics.DoPoinzBig(5);
        // Adding 5 and then taking 20 would give -15, but the score is held at 0.
        game.controls.gameMechanics.DoPoinzSmall(-20, Asset(878855060).transform);
        Assert.Equal(0f, game.gui.guiPlay.guiIngame.score);
        // The failure comes first, so the later victory call changes nothing, and the failure
        // screen shows the reason instead of a score.
        game.gui.CallFailure("Out of time");
        game.gui.CallVictory();

        Assert.Equal(GuiSubState.editorFailure, game.gui.guiSubState);
        Assert.Equal("Out of time", game.gui.guiEditor.guiFailure.scoreText.text);
        Assert.False(game.gui.guiEditor.guiVictory.isActiveAndEnabled);
    }
}
