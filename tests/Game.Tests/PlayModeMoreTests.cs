using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Start;

// More play mode jobs: a scene saved as a draft (Data/*.json) opened from the build tab's drafts and played
// in the editor with the Player's commands.
public class PlayModeMoreTests
{
    const string Play = "tap Canvas/GUIEditor/EditorButtons/HandlerButtons/EditorPlayButton";

    // Starts the game as the Player does, with the save among the drafts, opens it and plays it.
    static Game Open(string save)
    {
        OpenDraft(save);
        Run(Play, "wait 2");
        return Game.game;
    }

    // Opens the play draft with items of it swapped for others (in their class and their slug) and plays it.
    static void OpenPlayDraftWith(params (string item, string other)[] swaps)
    {
        string draft = Path.Combine(LoadWithDraft("play"), "TalnovoSavegames", "play.txt");
        File.WriteAllText(draft, swaps.Aggregate(File.ReadAllText(draft), (text, s) => text.Replace(s.item, s.other).Replace(s.item.ToLowerInvariant(), s.other.ToLowerInvariant())));
        EditDraft();
        Run(Play);
    }

    [Fact]
    public void ADestroyedTreasureBarrelDropsItsLoot()
    {
        Game game = Open("loot");

        Run("call X_Assets/X_TreasureBarrel(Clone) X_TreasureBarrel.TakeDamage 500", "wait 3");

        Assert.DoesNotContain(game.assets.assets, asset => asset is X_TreasureBarrel);
        Assert.Equal(3, game.assets.assets.Count(asset => asset is X_Gem1));
    }

    [Fact]
    public void TheTankDrivesFromTheKeysUnderItsCameraAndFiresItsGun()
    {
        Game game = Open("tank");
        X_Tank tank = game.assets.assets.OfType<X_Tank>().Single();

        Run("key W 60", "key Mouse0");

        Assert.Same(game.controls.cameras.playerCameraTank.GetComponent<Camera>(), game.controls.cameras.activeCamera);
        Assert.True(tank.transform.position.z > 1f);
        Projectile shell = (Projectile)PlayerLoop.FindObjects(typeof(Projectile), false).Single();
        Assert.True(shell.transform.position.z > tank.transform.position.z + 1f);
    }

    // A tank at (20, 0, 0) fires at the orc in front of it: the shell's own hit and its explosion round the
    // point of impact hurt the orc.
    [Fact]
    public void ATankShellHurtsTheAssetItHits()
    {
        Game game = Open("shell");

        Run("key Mouse0", "frames 20");

        Assert.InRange(game.assets.GetAssetById(197934177).CurrentHitpoints, 70f, 80f);
    }

    // The play draft with a health potion in place of its gem: the hurt knight picks it up and heals.
    [Fact]
    public void APotionHealsTheOneWhoPicksItUp()
    {
        OpenPlayDraftWith(("Gem1", "Healthpotion"));

        Run("call X_Knight(Clone) X_Knight.TakeDamage 50", "wait 3");

        Assert.Equal(75f, Game.game.assets.GetAssetById(878855060).CurrentHitpoints);
    }

    // The play draft's knight with the first-person controls walks from the knob.
    [Fact]
    public void AKnightWalksInFirstPerson()
    {
        OpenPlayDraftWith(("Joystick_Birdview", "Joystick_Firstperson"));
        Run("wait 2");

        Run("drag Knob 200 400", "frames 10");

        Assert.True(Game.game.assets.GetAssetById(878855060).transform.position.z < -1f);
    }

    // An archer in first person aims its bow at the screen's centre each frame and shoots it, with no exception.
    [Fact]
    public void AnArcherAimsAndShootsInFirstPerson()
    {
        int exceptions = Debug.exceptionCount;
        OpenPlayDraftWith(("Knight", "Human_Archer"), ("Joystick_Birdview", "Joystick_Firstperson"));
        Run("wait 2", "hold Button_Attack 0.04", "hold Button_Attack 0.8");

        Assert.Single(PlayerLoop.FindObjects(typeof(Projectile), false));
        Assert.Equal(exceptions, Debug.exceptionCount);
    }
}
