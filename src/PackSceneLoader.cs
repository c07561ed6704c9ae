/*
 * Loads a content pack into the editor. LoadPack records the pack slug, puts the GUI in editor
 * pause and runs StartPackSceneRoutine on the game. The routine clears snapshots, the current
 * scene and all loaded assets, then loads the pack's required asset bundles. It adds the pack's
 * blueprint and style unless the load check reports an error. If not stopped, it finishes by
 * returning the GUI to the active editor, notifying and hiding any web view, and starting the
 * build session interval. StopStartPackSceneRoutine cancels the routine and the bundle loaders it
 * may be waiting on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PackSceneLoader : SceneLoader
{
    /// <summary>
    /// Kept so that StopStartPackSceneRoutine can cancel the load in progress.
    /// </summary>
    IEnumerator startPackSceneRoutine;
    public string currentLoadedPack;

    public void LoadPack(Pack pack)
    {
        // Set before loading begins, so it names the requested pack even while loading or after a
        // failed load.
        currentLoadedPack = pack.slug;
        game.gui.ChangeSubState(GuiSubState.editorPause);
        startPackSceneRoutine = StartPackSceneRoutine(pack);
        game.StartCoroutine(startPackSceneRoutine);
    }

    public void StopStartPackSceneRoutine()
    {
        // The bundle loaders are stopped separately, because stopping this routine does not stop
        // coroutines it was waiting on. A stop leaves isLoadingFromPack true, hasLoadedPack false
        // and the GUI in editor pause, since the routine's final steps never run.
        if (startPackSceneRoutine != null) game.StopCoroutine(startPackSceneRoutine);
        if (game.assets.talnovoAssetBundles.loadAllRequiredAssetBundles != null) game.StopCoroutine(game.assets.talnovoAssetBundles.loadAllRequiredAssetBundles);
        if (game.assets.talnovoAssetBundles.loadAllRequiredPowerBundles != null) game.StopCoroutine(game.assets.talnovoAssetBundles.loadAllRequiredPowerBundles);
    }

    IEnumerator StartPackSceneRoutine(Pack pack)
    {
        // isLoadingFromPack is true only while the routine runs, and hasLoadedPack turns true only
        // at its very end, even after an asset error.
        game.sceneController.hasLoadedPack = false;
        game.sceneController.isLoadingFromPack = true;

        // The old scene's snapshots and scene id are cleared before the new pack becomes current.
        game.saveGameController.ClearSnapshots();
        game.UnSetCurrentSceneId();

        game.SetCurrentPack(pack);

        // Unloads bundles, clears the loaded-item list, removes the assets and empties the editor
        // inventory, so only the new pack's items remain.
        game.assets.talnovoAssetBundles.UnloadLoadedItems().ClearLoadedItems();
        game.assets.RemoveAllAssets();
        game.gui.GetGuiEditor().editorButtons.inventory.ClearAssetInventory();

        PackItem[] packAssets;
        // This slug loads every asset known to the bundle system instead of the pack's own list.
        if (pack.slug == "alltalnovoassets")
        {
            packAssets = game.assets.talnovoAssetBundles.allTalnovoAssets.ToArray();
        }
        else
        {
            packAssets = pack.assets;
        }

        // The resulting list is what gets loaded and, afterwards, checked against the loaded
        // items.
        List<PackItem> requiredAssets = game.assets.talnovoAssetBundles.DefineRequiredPackItems(new PackItem[0], packAssets);
        // Runs on game.assets and must finish before any item is looked up by slug.
        yield return game.assets.StartCoroutine(game.assets.talnovoAssetBundles.LoadListOfAssets(requiredAssets, packAssets));

        string styleAssetSlug = game.GetCurrentPack().styleAssetSlug;
        // Style and blueprint are looked up by the current pack's slugs; the if (blueprint) and if
        // (style) checks below skip any lookup that found nothing.
        X_Style style = (X_Style)game.assets.talnovoAssetBundles.GetLoadedItemBySlug(styleAssetSlug);

        string blueprintAssetSlug = game.GetCurrentPack().blueprintAssetSlug;
        X_Blueprint blueprint = (X_Blueprint)game.assets.talnovoAssetBundles.GetLoadedItemBySlug(blueprintAssetSlug);

        // When this returns true, the error is logged and tracked and an alert is shown, blueprint
        // and style are not added, and the routine still finishes normally.
        bool hasError = Core.CheckLoadedItems(requiredAssets.ToArray(), game.assets.talnovoAssetBundles.loadedItems.ToArray());

        if (hasError)
        {
            Debug.LogError("There was an error loading assets.");
            // The event label records the platform, system language, graphics vendor and device
            // model.
            Game.game.googleAnalytics.analytics.TrackEvent("AssetbundleError", "/ingame/" + Application.platform, "PackSceneLoader error /" + Application.systemLanguage + "/" + SystemInfo.graphicsDeviceVendor + "/" + SystemInfo.deviceModel);
            game.gui.alertOverlay.SetupForNotification().SetTitle("Oops...").SetMessage("Connection error. Please make sure your device is connected to the Internet and try again.").FadeIn(1);
        }
        else
        {
            if (blueprint)
            {
                game.assets.AddBlueprint(blueprint, -1, true);
            }
            if (style)
            {
                game.assets.AddStyle(style, -1, true);
            }
        }

        // The steps from here on run on both the success and the error path.
        game.sceneController.isLoadingFromPack = false;
        game.gui.ChangeSubState(GuiSubState.editorActive);
		
		// The web view's JavaScript pack-loaded callback is called, and the view hidden, only when
		// a web view instance exists.
		if (TalnovoWebView.talnovoWebView != null)
        {
            string jsFunction = "Talnovo.app.openPackController.packLoadedCallback()";
            TalnovoWebView.talnovoWebView.webview.EvaluatingJavaScript(jsFunction);
            TalnovoWebView.talnovoWebView.HideWebView();
        }

        // Build session updates start only once the pack is in place, and hasLoadedPack is set
        // last, so checks of it see a finished load.
        game.sessionController.StartUpdateBuildSessionIntervalRoutine();
        game.sceneController.hasLoadedPack = true;
    }


}
