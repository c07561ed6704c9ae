using System;
using System.Linq;
using Talnovo.UI.Localization;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Start;

// The shop, the tutorial, the localized texts, the pause menu and the settings, from the start.
public class ShopTutorialTests
{
    const string ForSale = "x_knighthero";

    // The next start of the game on the same device: the scene loaded again over the same data folder.
    static void Restart(string data, int frames = 120)
    {
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", data);
        PlayerLoop.Reset();
        MainScene.Register();
        SceneManager.LoadScene(MainScene.Name);
        Commands.Frames(frames);
    }

    // The creator's pause button: it presses the touchscreen's pause button.
    static void PressPause()
    {
        Run("call Controls/inputController Touchscreen.PressButton OpenPauseMenu");
        Run("call Controls/inputController Touchscreen.ReleaseButton OpenPauseMenu");
        Commands.Frames(60);
    }

    // The asset for sale in the editor's inventory, as its bundle's prefab holds it, and its info opened
    // as a long click on it does.
    static InventoryItem ShowAssetForSale()
    {
        Run("call Canvas Gui.ChangeSubState editorActive");
        X_Item asset = Placeholders.Prefab("X_KnightHero").GetComponent<X_Item>();
        asset.slug = ForSale;
        Inventory inventory = Game.game.gui.guiEditor.editorButtons.inventory;
        inventory.InstantiateInventoryAsset(asset, true);
        Game.game.gui.assetInfoOverlay.ShowItemInfoOverlay(null, asset.icon, asset.name, asset.description, "", "", ForSale);
        Commands.Frames(60);
        return inventory.GetInventoryItemBySlug(ForSale);
    }

    [Fact]
    public void AnUnpaidPurchaseFailsTellsTheUserAndUnlocksNothing()
    {
        Start.Load();
        InventoryItem item = ShowAssetForSale();

        Assert.Same(item.item.iapIcon, item.image.sprite);
        Assert.Equal("USD 0.00", Game.game.gui.assetInfoOverlay.priceLabel.text);
        Run("tap Canvas/AssetInfoOverlay/Button_Purchase");
        Run("tap Canvas/AssetInfoOverlay/Button_Restore");
        Commands.Frames(60);

        Assert.True(Shown("Canvas/AlertOverlay/okButton"));
        Assert.Equal("Oops!", Game.game.gui.alertOverlay.title.text);
        Assert.False(TalnovoShop.HasAssetBeenPurchased(ForSale));
        Assert.False(PlayerPrefs.HasKey("purchases"));
        Assert.Same(item.item.iapIcon, item.image.sprite);
        Assert.True(Shown("Canvas/AssetInfoOverlay/Button_Purchase"));
    }

    [Fact]
    public void OnlyAPaidPurchaseUnlocksTheAssetAndItStaysUnlockedOnTheNextStart()
    {
        string data = Start.Load();
        InventoryItem item = ShowAssetForSale();
        StandInStore.answerPaid = true;
        try
        {
            Run("tap Canvas/AssetInfoOverlay/Button_Purchase");
            Commands.Frames(1);
        }
        finally
        {
            StandInStore.answerPaid = false;
        }

        Assert.Same(item.item.icon, item.image.sprite);
        Assert.False(Shown("Canvas/AssetInfoOverlay/Button_Purchase"));
        Restart(data);
        ShowAssetForSale();
        Assert.True(TalnovoShop.HasAssetBeenPurchased(ForSale));
        Assert.Equal("You have already purchased " + ForSale, Game.game.gui.assetInfoOverlay.alreadyPurchasedLabel.text);
        Assert.False(Shown("Canvas/AssetInfoOverlay/Button_Purchase"));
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
        Assert.NotEqual("closed", PlayerPrefs.GetString("tutorial_part_two"));
        Run("tap Canvas/CreatorUI/Menu/Button_Play");
        Assert.Equal("closed", PlayerPrefs.GetString("tutorial_part_two"));

        Restart(data);
        Assert.False(Shown("Tutorial/PartOne"));
        Assert.False(Shown("Canvas/CreatorUI/Menu/Button_Play/Highlight"));
    }

    [Fact]
    public void TheBuildTutorialAndTheShareTipRunUntilDone()
    {
        string data = Start.Load();
        Game.game.loadedTemplate = "Create New";
        Game.game.gui.ChangeState(GuiState.editor);
        Assert.True(Game.game.buildTutorialRunning);
        Game.game.gui.onSwitchToEditorPlay.Invoke();
        Assert.True(Shown("Tutorial/ShareTipps"));
        Run("tap Tutorial/ShareTipps/Button_Close");
        Run("call Tutorial TalnovoTutorial.CreateNewButtonDone");

        Restart(data);
        Game.game.loadedTemplate = "Create New";
        Game.game.gui.ChangeState(GuiState.editor);
        Game.game.gui.onSwitchToEditorPlay.Invoke();
        Assert.False(Game.game.buildTutorialRunning);
        Assert.False(Shown("Tutorial/ShareTipps"));
    }

    [Fact]
    public void TheTextsComeInTheLanguageChosenElseInEnglish()
    {
        string data = Start.Load();
        Run("call Canvas/ShareController ShareController.CancelShare");
        Commands.Frames(60);
        Assert.Equal("Cancel upload", Commands.Find("Canvas/CreatorUI/Modal/title").GetComponent<Text>().text);

        PlayerPrefs.SetString("LocalizedLanguage", "\"German\"");
        Restart(data, 1);
        Assert.Equal("Score", LocalizationManager.instance.GetLocalizedValue("tkey_score"));
        PlayerPrefs.SetString("LocalizedLanguage", "German");
        Restart(data, 1);
        Assert.Equal("Score", LocalizationManager.instance.GetLocalizedValue("tkey_score"));
        Assert.Equal("Ok", LocalizationManager.instance.GetLocalizedValue("Ok"));
    }

    [Fact]
    public void ThePauseMenuPausesResumesAndQuitsTheEditor()
    {
        Start.Load();
        Run("call Canvas Gui.ChangeSubState editorActive");

        PressPause();
        Assert.True(Shown("Canvas/PauseMenu/Button_Resume"));
        Assert.True(Game.game.pauseMenuOpen);
        Run("tap Canvas/PauseMenu/Button_Resume");
        Commands.Frames(60);
        Assert.False(Shown("Canvas/PauseMenu"));
        Assert.False(Game.game.pauseMenuOpen);

        PressPause();
        Run("tap Canvas/PauseMenu/Button_QuitEditor");
        Assert.Equal(GuiState.mainMenu, Game.game.gui.guiState);
        Assert.False(Shown("Canvas/PauseMenu"));
    }

    [Fact]
    public void TheSettingsListTheResolutionsClearTheCacheAndSwitchTheShadows()
    {
        Start.Load();
        Run("call Canvas Gui.ChangeSubState editorActive");
        PressPause();
        Run("tap Canvas/PauseMenu/Button_Settings");
        Caching.Store("https://bundles.talnovo.example/x_cubeblue", Game.assetBundleVersion);

        Dropdown resolutions = Commands.Find("Canvas/PauseMenu/InGameSettings/resolutionsDropdown").GetComponent<Dropdown>();
        Assert.Equal(new[] { "1920 x 1080", "1920 x 1080 @ 60Hz", "1280 x 720 @ 60Hz" }, resolutions.optionTexts);
        Run("tap Canvas/PauseMenu/InGameSettings/Button_ClearCache");
        Assert.False(Caching.IsVersionCached("https://bundles.talnovo.example/x_cubeblue", Game.assetBundleVersion));
        Run("tap Canvas/PauseMenu/InGameSettings/Toggle_Shadows");
        Assert.Equal(ShadowQuality.Disable, QualitySettings.shadows);
        Run("tap Canvas/PauseMenu/InGameSettings/resolutionsDropdown", "tap \"Item 2: 1280 x 720 @ 60Hz\"");
        Assert.Equal(1280, Screen.width);
        Run("call _Game Game.ToggleShadows true");
        Assert.Equal(ShadowQuality.HardOnly, QualitySettings.shadows);
    }

    [Fact]
    public void TheFrameRateGuardReportsOnlyALowFrameRateInTheEditor()
    {
        Start.Load();
        FrameRateController guard = Game.game.frameRateController;
        guard.lowFrameRateThreshold = 60;
        int hits = GoogleAnalyticsForApps.hits.Count;
        Commands.Frames(300);
        Assert.Equal(hits, GoogleAnalyticsForApps.hits.Count);

        Run("call Canvas Gui.ChangeSubState editorActive");
        Commands.Frames(300);
        Assert.Contains(GoogleAnalyticsForApps.hits.Skip(hits), h => h.StartsWith("event category=LowFrameRate"));
        guard.lowFrameRateThreshold = 30;
        hits = GoogleAnalyticsForApps.hits.Count;
        Commands.Frames(300);
        Assert.DoesNotContain(GoogleAnalyticsForApps.hits.Skip(hits), h => h.StartsWith("event category=LowFrameRate"));
    }

    [Fact]
    public void TheTutorialsThreePartsEndByTapsAndAreNotShownOnTheNextStart()
    {
        PhotonNetwork.Reset();
        string data = Start.Load();
        Run("tap Tutorial/PartOne/Button_Close", "tap Button_Build_New_Game", "tap Button_Play", "tap Button_Build_New_Game", "tap CreateNew", "frames 30",
            "drag AssetInventoryItem(Clone)#1 1100 600", "frames 20", "touch 1100 600", "touch 1100 600", "frames 20",
            "touch 1100 600", "frames 20", "press 1100 600", "move 960 940 60", "release", "frames 20",
            "tap CollectionButton", "frames 30", "tap Button_Filters", "frames 10", "tap Category(Clone)#1", "frames 30", "tap Item(Clone)#1", "tap Button_Load", "frames 60");
        Assert.Equal("done", PlayerPrefs.GetString("tutorial_part_three"));

        Restart(data);
        Assert.False(Shown("Tutorial/PartOne"));
        Assert.False(Shown("Canvas/CreatorUI/Menu/Button_Play/Highlight"));
        Run("tap Button_Build_New_Game", "tap CreateNew", "frames 30");
        Assert.False(Game.game.buildTutorialRunning);
        Assert.False(Shown("Tutorial/TutorialOverlay/CutoutOverlayCircle"));
    }
}
