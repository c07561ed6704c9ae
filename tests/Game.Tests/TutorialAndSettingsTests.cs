/*
 * Each test begins with Start.Load or CreateNew, and Restart loads the scene again over the same
 * data folder to act as the next start. Tutorial progress is checked through what is shown after a
 * restart and through PlayerPrefs values. Settings are changed by taps in the pause menu and read
 * back from the engine's Caching, QualitySettings and Screen. The frame-rate guard is checked by
 * counting the analytics hits it adds and reading the scene light's shadows.
 */
using System.Linq;
using Talnovo.UI.Localization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Start;

// The tutorial, the localized texts, the pause menu's settings and the frame-rate guard, from the start.
public class TutorialAndSettingsTests
{
    // The next start of the game on the same device: the scene loaded again over the same data folder.
    static void Restart(string data, int frames = 120)
    {
        // Passing the earlier folder, instead of null, keeps Load from making a new empty one.
        Start.Load(frames, data);
    }

    // The creator's pause button: it presses the touchscreen's pause button.
    static void PressPause()
    {
        // The press and the release are separate calls, with 60 frames afterwards for the menu to
        // open.
        Run("call Controls/inputController Touchscreen.PressButton OpenPauseMenu");
        Run("call Controls/inputController Touchscreen.ReleaseButton OpenPauseMenu");
        Commands.Frames(60);
    }

    [Fact]
    public void AFinishedTutorialPartIsNotShownOnTheNextStart()
    {
        string data = Start.Load();
        Assert.True(Shown("Tutorial/PartOne"));
        Run("tap Tutorial/PartOne/Button_Close");

        Restart(data);
        Assert.False(Shown("Tutorial/PartOne"));
        Assert.True(Shown("Canvas/CreatorUI/Menu/Button_Build_New_Game/Highlight"));
        Assert.True(Shown("Canvas/CreatorUI/Menu/Button_Play/Highlight"));
        Run("tap Canvas/CreatorUI/Menu/Button_Build_New_Game");

        Restart(data);
        Assert.False(Shown("Canvas/CreatorUI/Menu/Button_Build_New_Game/Highlight"));
        Assert.True(Shown("Canvas/CreatorUI/Menu/Button_Play/Highlight"));
        Run("tap Canvas/CreatorUI/Menu/Button_Play");
        // The first Play tap leaves part two's stored value short of "closed", and the second tap
        // stores "closed".
        Assert.NotEqual("closed", PlayerPrefs.GetString("tutorial_part_two"));
        Run("tap Canvas/CreatorUI/Menu/Button_Play");
        Assert.Equal("closed", PlayerPrefs.GetString("tutorial_part_two"));

        Restart(data);
        Assert.False(Shown("Tutorial/PartOne"));
        Assert.False(Shown("Canvas/CreatorUI/Menu/Button_Play/Highlight"));
    }

    [Fact]
    public void TheTextsComeInTheLanguageChosenElseInEnglish()
    {
        string data = Start.Load();
        // Cancelling the share opens the modal whose title is checked in English.
        Run("call Canvas/ShareController ShareController.CancelShare");
        Commands.Frames(60);
        Assert.Equal("Cancel upload", Commands.Find("Canvas/Modal/title").GetComponent<Text>().text);

        // Both a JSON-quoted "German" and a plain one still give the English "Score" for
        // tkey_score.
        PlayerPrefs.SetString("LocalizedLanguage", "\"German\"");
        Restart(data, 1);
        Assert.Equal("Score", LocalizationManager.instance.GetLocalizedValue("tkey_score"));
        PlayerPrefs.SetString("LocalizedLanguage", "German");
        Restart(data, 1);
        Assert.Equal("Score", LocalizationManager.instance.GetLocalizedValue("tkey_score"));
        Assert.Equal("Ok", LocalizationManager.instance.GetLocalizedValue("Ok"));
    }

    [Fact]
    public void TheSettingsListTheResolutionsClearTheCacheAndSwitchTheShadows()
    {
        CreateNew();
        PressPause();
        Run("tap Canvas/PauseMenu/Button_Settings");
        // The template's bundles were cached as the editor opened.
        Assert.True(Caching.IsVersionCached("https://bundles.example/108/x_cubelightblue", 108));

        Dropdown resolutions = Commands.Find("Canvas/PauseMenu/InGameSettings/resolutionsDropdown").GetComponent<Dropdown>();
        // Three resolution options are listed, and only the first one has no refresh rate.
        Assert.Equal(new[] { "1920 x 1080", "1920 x 1080 @ 60Hz", "1280 x 720 @ 60Hz" }, resolutions.optionTexts);
        Run("tap Canvas/PauseMenu/InGameSettings/Button_ClearCache");
        Assert.False(Caching.IsVersionCached("https://bundles.example/108/x_cubelightblue", 108));
        Run("tap Canvas/PauseMenu/InGameSettings/Toggle_Shadows");
        Assert.Equal(ShadowQuality.Disable, QualitySettings.shadows);
        // Choosing the third item, "Item 2", sets the screen width to 1280.
        Run("tap Canvas/PauseMenu/InGameSettings/resolutionsDropdown", "tap \"Item 2: 1280 x 720 @ 60Hz\"");
        Assert.Equal(1280, Screen.width);
        Run("call _Game Game.ToggleShadows true");
        // ToggleShadows with true gives hard shadows, not the soft ones of the scene light.
        Assert.Equal(ShadowQuality.HardOnly, QualitySettings.shadows);
    }

    [Fact]
    public void TheFrameRateGuardReportsOnlyALowFrameRateInTheEditor()
    {
        Start.Load();
        FrameRateController guard = Game.game.frameRateController;
        // With a threshold of 60, the main menu's 300 frames add no analytics hit, while the
        // editor's 300 frames add one LowFrameRate event and turn the light's shadows off.
        guard.lowFrameRateThreshold = 60;
        int hits = GoogleAnalyticsForApps.hits.Count;
        Commands.Frames(300);
        Assert.Equal(hits, GoogleAnalyticsForApps.hits.Count);

        Run("tap Tutorial/PartOne/Button_Close", "tap Button_Build_New_Game", "tap CreateNew");
        Commands.Frames(300);
        Assert.Single(GoogleAnalyticsForApps.hits.Skip(hits), h => h.StartsWith("event category=LowFrameRate"));
        Assert.Equal(LightShadows.None, Game.game.scene._light.shadows);
        // Lowering the threshold to 30 stops the reports, and the light's shadows are soft again.
        guard.lowFrameRateThreshold = 30;
        hits = GoogleAnalyticsForApps.hits.Count;
        Commands.Frames(300);
        Assert.DoesNotContain(GoogleAnalyticsForApps.hits.Skip(hits), h => h.StartsWith("event category=LowFrameRate"));
        Assert.Equal(LightShadows.Soft, Game.game.scene._light.shadows);
    }

    [Fact]
    public void TheTutorialsThreePartsEndByTapsAndAreNotShownOnTheNextStart()
    {
        // Resetting the network first leaves no connected state from an earlier test.
        PhotonNetwork.Reset();
        string data = Start.Load();
        // These taps, drags, touches and the press-move-release walk through all three tutorial
        // parts up to the editor's play button.
        Run("tap Tutorial/PartOne/Button_Close", "tap Button_Build_New_Game", "tap Button_Play", "tap Button_Build_New_Game", "tap CreateNew", "frames 30",
            "drag AssetInventoryItem(Clone)#1 1100 600", "frames 20", "touch 1100 600", "touch 1100 600", "frames 20",
            "touch 1100 600", "frames 20", "press 1100 600", "move 960 940 60", "release", "frames 20",
            "tap CollectionButton", "frames 30", "tap Button_Filters", "frames 10", "tap Category(Clone)#1", "frames 30", "tap Item(Clone)#1", "tap Button_Load", "frames 60", "tap EditorPlayButton");
        // Part three is stored as "done", and the share tips appear.
        Assert.Equal("done", PlayerPrefs.GetString("tutorial_part_three"));
        Assert.True(Shown("Tutorial/ShareTipps"));
        Run("tap Tutorial/ShareTipps/Button_Close");

        // After the restart nothing of the tutorial is shown again, and the build tutorial does
        // not run.
        Restart(data);
        Assert.False(Shown("Tutorial/PartOne"));
        Assert.False(Shown("Canvas/CreatorUI/Menu/Button_Play/Highlight"));
        Run("tap Button_Build_New_Game", "tap CreateNew", "frames 30");
        Assert.False(Game.game.buildTutorialRunning);
        Assert.False(Shown("Tutorial/TutorialOverlay/CutoutOverlayCircle"));
        Run("tap EditorPlayButton");
        Assert.False(Shown("Tutorial/ShareTipps"));
    }
}
