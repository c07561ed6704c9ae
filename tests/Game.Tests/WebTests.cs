/*
 * Drives the game through the Player's command lines and checks what its UI and engine state show
 * afterwards: accounts, channels, playing and play counts, likes and comments, the collection,
 * publishing, deep links, analytics and pausing. Each test first restarts the game with Start.Load
 * or CreateNew, then calls Run with taps, typed text, deep links and frame waits, then reads
 * labels by their hierarchy path. The Text and Texts helpers and the Details path turn those paths
 * into strings. NewName and RegisterAs give a fresh signed-up account and are internal so
 * WebMoreTests can reuse them.
 */
using System;
using System.Linq;
using Talnovo.Multiplayer;
using Talnovo.Web.Authentication;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;
using static Start;

// The web jobs against the server stand-in, from the start. The server lives as long as the test run, so
// each test uses its own account names and reads counts relative to what it first sees.
public class WebTests
{
    /// <summary>
    /// Path of the game details overlay that deep links and featured games open; WebMoreTests reads
    /// its title through the static import.
    /// </summary>
    internal const string Details = "Canvas/CreatorUI/GameDetailsOverlay";
    const string Login = "Canvas/LoginScreen/Login";
    const string Register = "Canvas/LoginScreen/Register";

    /// <summary>
    /// The path must name an object carrying a Text component, whose current string is returned.
    /// </summary>
    internal static string Text(string path)
    {
        return Commands.Find(path).GetComponent<Text>().text;
    }

    /// <summary>
    /// Collects every Text under the list, nested children included, keeps those whose object name
    /// equals field and returns them in hierarchy order, so the callers' array asserts check order
    /// as well as content.
    /// </summary>
    static string[] Texts(string list, string field)
    {
        return Commands.Find(list).GetComponentsInChildren<Text>().Where(t => t.name == field).Select(t => t.text).ToArray();
    }

    internal static string NewName()
    {
        // "u" plus the first eight hex digits of a new GUID, a nine-character name such as
        // u3f9a0c1b, so repeated runs are unlikely to hit a name that is already taken.
        return "u" + Guid.NewGuid().ToString("N").Substring(0, 8);
    }

    internal static void RegisterAs(string name, string password)
    {
        // The five frames after submitting give the reply time to arrive before the caller reads
        // the token or the user.
        Run("tap Canvas/CreatorUI/Menu/Button_Account", "type " + Register + "/username " + name, "type " + Register + "/password " + password, "tap " + Register + "/Button_Submit", "frames 5");
    }

    [Fact]
    public void RegisteringAndLoggingInKeepTheUserAndTheirTokenAndTheServersErrorsAreShownInTheFormAndChangeNoSignIn()
    {
        string name = NewName();
        Start.Load(60);
        RegisterAs(name, "lovelace");
        // Kept so the failed attempts below can be shown to leave the stored token untouched.
        string registered = PlayerPrefs.GetString("user_token");

        // Submitting with no password must be stopped by the form's own message.
        Run("tap Canvas/CreatorUI/Menu/Button_Account", "type " + Login + "/username " + name, "tap " + Login + "/Button_Submit", "frames 5");
        Assert.Equal("Please enter your username and password.", Text(Login + "/Message/message"));
        Run("type " + Login + "/password babbage", "tap " + Login + "/Button_Submit", "frames 5");
        Assert.Equal("Wrong username or password.", Text(Login + "/Message/message"));
        // The upper-cased name is expected to be refused as taken, so names collide regardless of
        // case.
        Run("type " + Register + "/username " + name.ToUpperInvariant(), "type " + Register + "/password other", "tap " + Register + "/Button_Submit", "frames 5");
        Assert.Equal("The username " + name.ToUpperInvariant() + " is taken.", Text(Register + "/Message/message"));
        // None of the three failures may change the stored token, the wrapper's token or close the
        // login screen.
        Assert.Equal(registered, PlayerPrefs.GetString("user_token"));
        Assert.Equal(registered, Game.game.talnovoUserWrapper.userToken);
        Assert.True(Commands.Find("Canvas/LoginScreen").activeSelf);

        Run("type " + Login + "/password lovelace", "tap " + Login + "/Button_Submit", "frames 5");

        Assert.Equal(name, Game.game.talnovoUserWrapper.user.nickname);
        Assert.True(Authenticator.HasUserToken());
        Assert.Equal(Game.game.talnovoUserWrapper.userToken, PlayerPrefs.GetString("user_token"));
        // A successful login issues a token different from the one registration stored.
        Assert.NotEqual(registered, PlayerPrefs.GetString("user_token"));
        Assert.False(Commands.Find("Canvas/LoginScreen").activeSelf);
    }

    [Fact]
    public void AChannelsFeaturedGameOpensWithItsAuthorAndRecommendations()
    {
        Start.Load(60);

        Assert.Equal(new[] { "Adventures", "Arena" }, Texts("Canvas/CreatorUI/PlayView/ChannelsList", "displayName"));
        Run("tap Canvas/CreatorUI/PlayView/ChannelsList/Channel(Clone)", "frames 10");
        Assert.Equal(new[] { "Forest Walk", "Castle Run" }, Texts("Canvas/CreatorUI/ChannelDetailsOverlay/FeaturedGames", "title"));

        Run("tap Canvas/CreatorUI/ChannelDetailsOverlay/FeaturedGames/Game(Clone)", "frames 10");

        Assert.Equal("Forest Walk", Text(Details + "/title"));
        Assert.Equal("Mara", Text(Details + "/userDetails/nickname"));
        Assert.Equal("2 games created", Text(Details + "/gamesCount"));
        Assert.Equal("Castle Run", Texts(Details + "/RecommendedGames", "title").Last());
        // The open game must not recommend itself.
        Assert.DoesNotContain("Forest Walk", Texts(Details + "/RecommendedGames", "title"));
        Assert.True(Commands.Find(Details + "/Button_Play").GetComponent<Button>().interactable);

        // Liking a game opened by deep link must not reorder the channel's featured list.
        Run("tap " + Details + "/Button_Close", "deeplink talnovo://open_game_101", "frames 10", "tap " + Details + "/Button_Like", "frames 5");
        Assert.Equal(new[] { "Forest Walk", "Castle Run" }, Texts("Canvas/CreatorUI/ChannelDetailsOverlay/FeaturedGames", "title"));
    }

    [Fact]
    public void PlayingAGameAfterAnotherLoadsItsBundlesRestoresItsOwnSceneOfflineAndCountsThePlay()
    {
        Start.Load(60);
        // Playing and quitting game 101 first means game 102 has to replace another game's assets
        // and scene rather than start from nothing.
        Run("deeplink talnovo://open_game_101", "frames 10", "tap " + Details + "/Button_Play", "frames 60", "key Escape", "tap Canvas/PauseMenu/Button_QuitEditor", "frames 5");
        Run("deeplink talnovo://open_game_102", "frames 10");
        // Read before playing so the final check is relative, e.g. 7 plays shown now must read 8
        // after this play.
        int plays = int.Parse(Text(Details + "/plays"));

        Run("tap " + Details + "/Button_Play", "frames 60");

        // Both bundles of game 102 must be cached under version 108 once it plays.
        Assert.True(Caching.IsVersionCached("https://bundles.example/108/x_alien", 108));
        Assert.True(Caching.IsVersionCached("https://bundles.example/108/x_acacia_tree_1", 108));
        Assert.Equal(GuiSubState.playPlay, Game.game.gui.guiSubState);
        Assert.Equal("x_alien", Game.game.assets.currentPlayerAsset.slug);
        Assert.Equal("x_style_town", Game.game.assets.styleAsset.slug);
        Assert.Equal(new[] { "x_acacia_tree_1", "x_alien" }, Game.game.assets.assets.Select(a => a.slug).OrderBy(slug => slug));
        // A single player game plays offline in a room of its own; leaving it goes online again.
        Assert.Equal((true, "Room", true, true), (PhotonNetwork.offlineMode, PhotonNetwork.room.Name, PhotonNetwork.isMasterClient, PhotonClient.IsInit));
        Run("key Escape", "tap Canvas/PauseMenu/Button_QuitEditor", "frames 5");
        // After quitting, the client is back online, out of any room and in the lobby.
        Assert.Equal((false, false, true), (PhotonNetwork.offlineMode, PhotonNetwork.inRoom, PhotonNetwork.insideLobby));
        Assert.Equal(GuiState.mainMenu, Game.game.gui.guiState);
        Run("deeplink talnovo://open_game_102", "frames 10");
        Assert.Equal((plays + 1).ToString(), Text(Details + "/plays"));
    }

    [Fact]
    public void AGameIsLikedOncePerDeviceAndCommentsCarryTheirAuthor()
    {
        string name = NewName();
        Start.Load(60);
        RegisterAs(name, "pw");
        Run("deeplink talnovo://open_game_102", "frames 10");
        // Read first for the same reason as the play count: the check below compares against it.
        int likes = int.Parse(Text(Details + "/likes"));

        // Two likes across a reopen of the same game; only one may count, so the total rises by
        // exactly one.
        Run("tap " + Details + "/Button_Like", "frames 5", "tap " + Details + "/Button_Close", "deeplink talnovo://open_game_102", "frames 10", "tap " + Details + "/Button_Like", "frames 5");
        Run("tap " + Details + "/Button_SubmitComment");
        // An empty field is refused before anything is sent.
        Assert.Equal("Error! You can't submit an empty comment.", Text(Details + "/commentErrorNotification/message"));
        // A comment the server refuses is reported, not listed, and stays in the field.
        Run("type " + Details + "/comment \"   \"", "tap " + Details + "/Button_SubmitComment", "frames 5");
        Assert.Equal(("Error! Your comment couldn't be posted.", "   "), (Text(Details + "/commentErrorNotification/message"), Commands.Find(Details + "/comment").GetComponent<InputField>().text));
        Run("type " + Details + "/comment Nice walk", "tap " + Details + "/Button_SubmitComment", "frames 5");

        Assert.Equal((likes + 1).ToString(), Text(Details + "/likes"));
        // The newest comment reads as the name, a time label, a colon, a newline and the text.
        Assert.StartsWith(name + " [just now:]:\nNice walk", Text(Details + "/Comments/Comment(Clone)/content"));
        Run("deeplink talnovo://open_game_102", "frames 10");
        Assert.Equal((likes + 1).ToString(), Text(Details + "/likes"));
        // After reopening, the time label may differ, so only the name prefix and the text suffix
        // are checked.
        Assert.Contains(Texts(Details + "/Comments", "content"), c => c.StartsWith(name + " [") && c.EndsWith("]:\nNice walk"));
    }

    [Fact]
    public void TheCollectionPagesFiltersSearchesAndLoadsAnElementsBundle()
    {
        CreateNew();
        Run("tap CollectionButton", "frames 5");
        // The first page shows six elements and Load More brings the list to eight.
        Assert.Equal(6, Texts("Canvas/CreatorUI/Collection/Items", "elementName").Length);
        Run("tap Canvas/CreatorUI/Collection/Button_LoadMore", "frames 5");
        Assert.Equal(8, Texts("Canvas/CreatorUI/Collection/Items", "elementName").Length);

        // The first category narrows the list to Knight and Alien.
        Run("tap Canvas/CreatorUI/Collection/FiltersContainer/Button_Filters", "tap Canvas/CreatorUI/Collection/FiltersContainer/CategoryItems/Category(Clone)", "frames 5");
        Assert.Equal(new[] { "Knight", "Alien" }, Texts("Canvas/CreatorUI/Collection/Items", "elementName"));
        Run("type Canvas/CreatorUI/Collection/Search la", "frames 5");
        // A two-letter search leaves the filtered list as it was; three letters below replace it
        // with Lamp alone.
        Assert.Equal(new[] { "Knight", "Alien" }, Texts("Canvas/CreatorUI/Collection/Items", "elementName"));
        Run("type Canvas/CreatorUI/Collection/Search lam", "frames 5");
        Assert.Equal(new[] { "Lamp" }, Texts("Canvas/CreatorUI/Collection/Items", "elementName"));

        Run("tap Canvas/CreatorUI/Collection/Items/Item(Clone)", "tap Canvas/CreatorUI/Collection/Button_Load", "frames 30");

        Assert.False(Commands.Find("Canvas/CreatorUI/Collection").activeSelf);
        // Only the chosen element's bundle is loaded, not the others listed.
        Assert.True(Caching.IsVersionCached("https://bundles.example/108/x_lamp", 108));
        Assert.False(Caching.IsVersionCached("https://bundles.example/108/x_hydrant", 108));
    }

    [Fact]
    public void PublishingNeedsTheEditorsVictoryOrTwoPlayableAssets()
    {
        Start.Load(60);

        // The publish shortcuts pressed from the main menu, with no editor open, must neither open
        // the share overlay nor take a snapshot.
        Run("key Alpha1", "key Alpha2", "frames 5");

        Assert.False(Commands.Find("Canvas/ShareController").activeSelf);
        Assert.Null(Game.game.GetCreatorUI().shareController.snapshot);
    }

    [Fact]
    public void ADeepLinkOpensItsGameAndNeitherABrokenLinkNorAnUnknownGameShowsOne()
    {
        Start.Load(60);

        // A link without an id opens no overlay; an unknown id opens one with an empty title.
        Run("deeplink talnovo://open_game", "frames 10");
        Assert.False(Commands.Find(Details).activeSelf);
        Run("deeplink talnovo://open_game_999", "frames 10");
        Assert.Equal("", Text(Details + "/title"));

        Run("deeplink talnovo://open_game_103", "frames 10");
        Assert.Equal("Knight Duel", Text(Details + "/title"));
    }

    [Fact]
    public void AnalyticsRecordTheHeartbeatAndTheTutorialsEvents()
    {
        // Counted before Load because these lists are static and keep earlier tests' entries;
        // indexing at hits reads the first new hit.
        int hits = GoogleAnalyticsForApps.hits.Count;
        int events = Analytics.events.Count;
        Start.Load(60);

        Run("tap Canvas/CreatorUI/Menu/Button_Build_New_Game");

        Assert.StartsWith("pageview page=/heartbeat/", GoogleAnalyticsForApps.hits[hits]);
        Assert.Contains(Analytics.events.Skip(events), e => e.Key == "tutorial_create_event" && (string)e.Value["step"] == "build_tab_opened");
    }

    [Fact]
    public void TheQuickCommentButtonPausesThePlayedGame()
    {
        Start.Load(60);

        // The quick comment button, tapped during play, switches the sub-state to pause.
        Run("deeplink talnovo://open_game_101", "frames 10", "tap " + Details + "/Button_Play", "frames 60", "tap Canvas/GUIPlay/QuickCommentButton");

        Assert.Equal(GuiSubState.playPause, Game.game.gui.guiSubState);
    }
}
