using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Start;

// More of the creator's jobs, from the start, with the Player's commands: a style chosen with the editor's
// style switch for the "Create New" template (which offers four), and the lift gizmo raising a building of
// the load-from-JSON town (a building cannot be moved along the ground, so it has the lift gizmo).
public class CreatorMoreTests
{
    [Fact]
    public void AStyleChosenInTheStylesMenuRestylesTheSceneAndIsSavedWithIt()
    {
        string saves = Path.Combine(CreateNew(), "TalnovoSavegames");
        Run("tap StyleSwitch");
        Assert.Equal(4, Commands.Find("Canvas/ContextMenu/menuStyles").transform.Cast<Transform>().Count(b => b.name == "StyleButton(Clone)" && b.gameObject.activeSelf));

        Run("tap StyleButton(Clone)#2", "frames 5");
        X_Style_Town town = Assert.IsType<X_Style_Town>(Game.game.assets.styleAsset);
        // The scene's stylizing half-fades the style's colour for the editor's gradient.
        Assert.Equal(0.5f, town.mainColor.a);

        Run("key Escape", "tap Canvas/PauseMenu/Button_QuitEditor", "frames 10");
        SaveGame save = JsonUtility.FromJson<SaveGame>(File.ReadAllText(Directory.GetFiles(saves, "*.txt").Single()));
        Assert.Equal("x_style_town", save.currentStyleAsset);
    }

    [Fact]
    public void TheLiftGizmoRaisesTheSelectedBuildingWhichStaysUp()
    {
        PhotonNetwork.Reset();
        TownInTheEditor();
        Run("touch 1095 690", "drag Lifter 912 1041", "frames 30");

        X_Asset castle = Game.game.controls.selectAndDrag.GetSelectedAsset();
        Assert.Equal("x_castle_base_large", castle.slug);
        Assert.True(Vector3.Distance(new Vector3(2f, 1.5f, 3f), castle.transform.position) < 0.01f, "was " + castle.transform.position);
    }

    // Twenty blocks placed since the template opened make the editor show the talented-creator prompt once; its
    // Ok opens the community.
    [Fact]
    public void TwentyPlacedAssetsShowTheTalentedCreatorPromptWhoseOkOpensTheCommunity()
    {
        CreateNew();
        for (int i = 0; i < 20; i++)
        {
            Run("drag AssetInventoryItem(Clone)#1 " + (400 + i % 7 * 180) + " " + (300 + i / 7 * 200), "frames 5");
        }
        Run("wait 12");
        Assert.Equal("You're a talented creator!", WebTests.Text("Canvas/InfosOverlay/title"));

        TextWriter output = System.Console.Out;
        StringWriter log = new StringWriter();
        System.Console.SetOut(log);
        Run("tap Canvas/InfosOverlay/Button", "wait 10");
        System.Console.SetOut(output);

        Assert.Contains("OpenURL https://discord.gg/", log.ToString());
        Assert.False(Shown("Canvas/InfosOverlay"));
    }
}
