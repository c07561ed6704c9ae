using System.Linq;
using UnityEngine.UI;
using Xunit;
using static Start;
using static WebTests;

// The web jobs that rest on the creator and play mode: playing a shared game, placing a collection's element,
// publishing a game and opening it by its new id. The server lives as long as the test run.
public class WebMoreTests
{
    const string Walk = "drag Knob 200 400";

    // Starts the game with the save among the drafts, signs a new user up and opens the draft in the editor.
    static void OpenDraftSignedIn(string save)
    {
        LoadWithDraft(save, 60);
        RegisterAs(NewName(), "pw");
        EditDraft();
    }

    // Shares the open share overlay under a title, goes back to the main menu and opens the game by its new id.
    static void ShareAndOpen(string title)
    {
        Run("type Canvas/ShareController/gameTitle " + title, "tap Canvas/ShareController/Button_Share", "frames 10");
        string id = Commands.Find("Canvas/ShareController/permalink").GetComponent<InputField>().text.Split('/').Last();
        Run("key Escape", "tap Button_QuitEditor", "frames 10", "deeplink talnovo://open_game_" + id, "frames 10");
    }

    [Fact]
    public void AnElementLoadedFromTheCollectionInTheEditorIsPlacedFromTheInventory()
    {
        Start.Load(60);
        Run("tap Tutorial/PartOne/Button_Close", "call Tutorial TalnovoTutorial.CreateNewButtonDone", "tap Button_Build_New_Game", "tap CreateNew", "frames 30");

        Run("tap CollectionButton", "frames 5", "type Canvas/Collection/Search lam", "frames 5", "tap Canvas/Collection/Items/Item(Clone)", "tap Canvas/Collection/Button_Load", "frames 30");
        Run("drag AssetInventoryItem(Clone)#3 1100 600", "frames 20");

        Assert.Contains(Game.game.gui.GetGuiEditor().editorButtons.inventory.assetInventoryItems, i => i.slug == "x_lamp");
        Assert.Contains(Game.game.assets.assets, a => a.slug == "x_lamp");
    }

    [Fact]
    public void AGameWonInTheEditorIsPublishedAndOpensByItsNewId()
    {
        OpenDraftSignedIn("play");
        Run("tap Canvas/GUIEditor/EditorButtons/HandlerButtons/EditorPlayButton", "wait 2");
        Run(Enumerable.Repeat(Walk, 15).Append("frames 30").ToArray());

        Run("key Alpha1", "key Alpha1", "frames 5");
        // The share overlay shows the test play's screenshots, the first chosen.
        Assert.StartsWith("screen_play_1024x1024_", Game.game.GetCreatorUI().shareController.GetComponentInChildren<ScreenshotsController>().GetScreenshot().filename);
        ShareAndOpen("Knight's Path");

        Assert.Equal("Knight's Path", Text(Details + "/title"));
    }

    [Fact]
    public void AGameWithTwoPlayableAssetsIsPublishedAsMultiplayer()
    {
        OpenDraftSignedIn("select");

        Run("key Alpha2", "key Alpha2", "frames 5");
        Assert.True(Game.game.GetCreatorUI().shareController.snapshot.isMultiplayer);
        ShareAndOpen("Two Heroes");

        Assert.Equal("Two Heroes", Text(Details + "/title"));
    }

    [Fact]
    public void TheShareOverlayAsksForATitleAndItsCancelClosesItOnceConfirmed()
    {
        OpenDraft("select");
        Run("tap EditorPlayButton", "tap Button_PlayerName", "tap Button_Start", "wait 5", "tap shareMultiplayerButton", "tap Canvas/ShareController/Button_Share");
        Assert.True(Shown("Canvas/ShareController/ErrorNotification"));
        Assert.Equal("Please enter a title before submitting your game!", Text("Canvas/ShareController/ErrorNotification/message"));

        Run("tap Canvas/ShareController/Button_Cancel", "tap Canvas/Modal/confirmButton");
        Assert.False(Shown("Canvas/ShareController"));
    }

    // Each seeded game's player walks from the knob (in the duel once a guest has joined and the game started).
    [Theory]
    [InlineData("101", "frames 1")]
    [InlineData("102", "frames 1")]
    [InlineData("103", "tap Canvas/CreatorUI/RoomSelectMenu/Button_NewRoom|frames 30|guest|tap Canvas/CharacterSelectMenu/Button_Start|wait 4")]
    public void EachSeededGamesPlayerWalksFromTheKnob(string game, string start)
    {
        Start.Load(60);
        Run("deeplink talnovo://open_game_" + game, "frames 10", "tap " + Details + "/Button_Play", "frames 60");
        Run(start.Split('|'));

        Run(Walk, "frames 10");

        Assert.True(Game.game.assets.currentPlayerAsset.transform.position.z > 0.1f);
    }
}
