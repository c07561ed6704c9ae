/*
 * Loads a saved scene and restores in-session snapshots. RestoreSceneRoutine pauses time, connects
 * for multiplayer and restores the editor camera. It then builds pack items for scene and
 * inventory assets and powers and loads their bundles plus every style bundle. If the asset check
 * fails it tears everything down; otherwise it waits for a room and chains to SetUpAssetsRoutine.
 * That routine creates the assets, applies powers, styles, equipment and the player, takes a
 * snapshot, raises RestoredScene and changes the GUI substate. RestoreSnapshot reconciles live
 * assets with a snapshot through the same SetupSceneAsset and resumes time. IsLoading combines the
 * three loading flags.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using Talnovo.Multiplayer;
using System.Collections.Generic;
using Talnovo.UI.Localization;
using System.Linq;

public class SceneController : MonoBehaviour {

    Game game;

    [HideInInspector]
    public bool isLoadingFromPack;
    [HideInInspector]
    public bool hasLoadedPack;
    /// <summary>
    /// Set only while scene assets are being created in either restore path, and cleared afterwards
    /// or by CancelLoading.
    /// </summary>
    [HideInInspector]
    public bool isLoadingAssets;
    public bool isRestoringSnapshot;

    /// <summary>
    /// Held so StopLoadRequiredBundles can stop them. They run on game rather than on this
    /// component, so StopAllCoroutines in CancelLoading does not reach them.
    /// </summary>
    IEnumerator loadAllRequiredAssetBundles;
    IEnumerator loadAllRequiredPowerBundles;

    /// <summary>
    /// Set once the multiplayer connection completes and kept, even if loading later fails, until
    /// ResetCurrentRestoredSavegame clears it.
    /// </summary>
    SaveGame currentRestoredSavegame;

    public event System.EventHandler<SceneRestoreEventArgs> RestoredScene;

    protected void OnRestoredScene(SceneRestoreEventArgs eventArgs)
    {
        if (this.RestoredScene == null) return;
        this.RestoredScene(this, eventArgs);
    }

    public void Initialization(Game game)
    {
        this.game = game;
    }

    public SaveGame GetCurrentRestoredSavegame()
    {
        return currentRestoredSavegame;
    }

    public void ResetCurrentRestoredSavegame()
    {
        currentRestoredSavegame = null;
    }

    /// <summary>
    /// Only the asset and power loaders can be stopped here; the style loader in
    /// RestoreSceneRoutine is held in a local.
    /// </summary>
    public void StopLoadRequiredBundles()
    {
        if (loadAllRequiredAssetBundles != null)
        {
            game.StopCoroutine(loadAllRequiredAssetBundles);
        }
        if (loadAllRequiredPowerBundles != null)
        {
            game.StopCoroutine(loadAllRequiredPowerBundles);
        }
    }

    public void CancelLoading()
    {
        Talnovo.SceneManagement.SceneLoader.CancelLoading();
        // This ends SetUpAssetsRoutine, which is started on this component, but not the bundle
        // loaders, which run on game.
        StopAllCoroutines();
        isLoadingAssets = false;
        isLoadingFromPack = false;
        isRestoringSnapshot = false;
        game.GetCreatorUI().GetDrafts().ResetList();
    }

    // Restore saved scene state from save game
    public IEnumerator RestoreSceneRoutine(SaveGame saveGame, bool loadInventory = true, bool isLoadingSaveGame = false)
   {
        // Time stays frozen while assets are created; in the shown code it is set back to 1 only
        // at the end of RestoreSnapshot.
        Time.timeScale = 0;

        // Connect for multiplayer
        yield return PhotonConnect.Connect();

        currentRestoredSavegame = saveGame;

        game.controls.cameras.editorCamera.transform.position = saveGame.editorCameraPosition;
        game.controls.cameras.editorCamera.transform.rotation = saveGame.editorCameraRotation;
        game.controls.cameras.editorCamera.mainCamera.transform.localPosition = saveGame.cameraLocalPosition;
        // Build mode comes back to the restored camera, not to the one before the scene was loaded.
        game.controls.cameras.editorCamera.StartPlaymode();

        // Setup all required assets before loading
        isLoadingAssets = true;
        // Scene assets and inventory items are listed separately and merged by
        // DefineRequiredPackItems; inventory lists stay empty when loadInventory is false.
        List<PackItem> requiredAssets = new List<PackItem>();
        foreach (SaveGameSceneAsset sceneAsset in saveGame.assetsInScene)
        {
            requiredAssets.Add(game.assets.talnovoAssetBundles.CreatePackItem(sceneAsset.slug, sceneAsset.assetName, sceneAsset.name));
        }
        List<PackItem> assetsInInventory = new List<PackItem>();
        if(loadInventory)
        {
            foreach (SaveGameInventoryItem itemInInventory in saveGame.inventoryAssets)
            {
                assetsInInventory.Add(game.assets.talnovoAssetBundles.CreatePackItem(itemInInventory.slug, itemInInventory.assetName, itemInInventory.title));
            }
        }

        List<PackItem> requiredPowers = new List<PackItem>();
        foreach (SaveGameSceneAsset sceneAsset in saveGame.assetsInScene)
        {
            foreach (SaveGamePower power in sceneAsset.assignedPowers)
            {
                PackItem powerItem = game.assets.talnovoAssetBundles.CreatePackItem(power.slug, power.assetName, power.name);
                // A power that can't be turned into a pack item is logged by slug and left out
                // instead of being added as null.
                if(powerItem != null)
                {
                    requiredPowers.Add(game.assets.talnovoAssetBundles.CreatePackItem(power.slug, power.assetName, power.name));
                }
                else
                {
                    print("savegame power unavailable: " + power.slug);
                }
            }
        }
        List<PackItem> powersInInventory = new List<PackItem>();
        if(loadInventory)
        {
            foreach (SaveGameInventoryItem powerInInventory in saveGame.inventoryPowers)
            {
                powersInInventory.Add(game.assets.talnovoAssetBundles.CreatePackItem(powerInInventory.slug, powerInInventory.assetName, powerInInventory.title));
            }
        }

        List<PackItem> allBundlesRequired = game.assets.talnovoAssetBundles.DefineRequiredPackItems(requiredAssets.ToArray(), assetsInInventory.ToArray());
        List<PackItem> allPowersBundlesRequired = game.assets.talnovoAssetBundles.DefineRequiredPackItems(requiredPowers.ToArray(), powersInInventory.ToArray());

        // Load all bundles required
        loadAllRequiredAssetBundles = game.assets.talnovoAssetBundles.LoadAllRequiredAssetBundles(allBundlesRequired);
        // Each yield waits for its loader to finish, so asset bundles, then power bundles, then
        // every style bundle load strictly in that order.
        yield return game.StartCoroutine(loadAllRequiredAssetBundles);

        loadAllRequiredPowerBundles = game.assets.talnovoAssetBundles.LoadAllRequiredAssetBundles(allPowersBundlesRequired);
        yield return game.StartCoroutine(loadAllRequiredPowerBundles);

        IEnumerator coroutine = game.assets.talnovoAssetBundles.LoadAllRequiredAssetBundles(Game.game.assets.talnovoAssetBundles.allTalnovoStyles);
        yield return game.StartCoroutine(coroutine);

        // The check compares the asset pack items against LoadedItems. On failure, the error is
        // logged and tracked, the user is alerted, and everything is torn down.
        bool wasLoadingError = Core.CheckLoadedItems(allBundlesRequired.ToArray(), game.assets.talnovoAssetBundles.LoadedItems.ToArray());
        if (wasLoadingError)
        {
            Debug.LogError("There was an error loading assets.");
            Game.game.googleAnalytics.analytics.TrackEvent("AssetbundleError", "/ingame/" + Application.platform, "RestoreSceneRoutine error /" + Application.systemLanguage + "/" + SystemInfo.graphicsDeviceVendor + "/" + SystemInfo.deviceModel);

            game.gui.alertOverlay.SetupForNotification()
                .SetTitle( LocalizationManager.instance.GetLocalizedValue("tkey_oops"))
                .SetMessage(LocalizationManager.instance.GetLocalizedValue("tkey_please_update_talnovo"))
                .FadeIn();

            // Teardown order: unload bundles, clear bundle and item caches, remove scene assets,
            // reset the creator UI, then return to the main menu. yield break skips the room wait
            // and setup.
            AssetBundlesLoader.assetBundlesLoader.UnloadAllLoadedAssetbundles();
            game.assets.talnovoAssetBundles.ClearAllLoadedBundles();
            game.assets.talnovoAssetBundles.ClearLoadedItems();
            game.assets.RemoveAllAssets();
            game.GetCreatorUI().GetGameDetailsOverlay().ResetGameDetailsOverlay();
            game.GetCreatorUI().GetRoomSelect().Hide();
            game.gui.GoBackToMainMenu();

            yield break;
        }

        // Wait until room has been entered before setting up assets, 
        // so that assets can be assigned to this player/team
        yield return new WaitUntil(() => PhotonMatchmaking.IsRoomSelected);

        // The routine is started rather than yielded, so whatever awaits RestoreSceneRoutine
        // resumes before the assets exist. Subscribe to RestoredScene to know when setup is done.
        StartCoroutine(SetUpAssetsRoutine(saveGame, loadInventory, isLoadingSaveGame));
    }

    IEnumerator SetUpAssetsRoutine(SaveGame saveGame, bool loadInventory = true, bool isLoadingSaveGame = false)
    {
        // Get the number of assets that have a photon view for synchronization
        int playableAssetCount = saveGame.playableAssetCount;

        // Join private or create public room for multiplayer
        yield return PhotonConnect.JoinOrCreateRoom(playableAssetCount);

        // Create instances of required assets
        foreach (SaveGameSceneAsset sceneAsset in saveGame.assetsInScene)
        {
            // The normalized slug is written back into the save game, so the lookup here and the
            // one inside SetupSceneAsset use the same value.
            sceneAsset.slug = Core.CheckAssetBundleSlug(sceneAsset.slug);
            X_Item requiredItem = game.assets.talnovoAssetBundles.GetLoadedItemBySlug(sceneAsset.slug);
            if (requiredItem != null)
            {
                SetupSceneAsset(sceneAsset);
            }
            else
            {
                // Assets whose bundle item is missing are logged by slug and skipped; the rest of
                // the scene still loads.
                Debug.LogError( sceneAsset.slug );
            }
        }

        isLoadingAssets = false;
        foreach ( X_Asset activeAsset in game.assets.assets )
        {
            // This undoes the position and rotation freeze SetupSceneAsset puts on every rigidbody
            // while the scene is being built.
            activeAsset._rigidbody.constraints = activeAsset.defaultRigidbodyConstraints;
        }

        // Make sure all required powers are loaded into memory
        foreach (SaveGameSceneAsset sceneAsset in saveGame.assetsInScene)
        {
            // This pass loads nothing: it only looks up each saved power on the created asset and
            // warns when it is absent.
            X_Item item = game.assets.GetItemById(sceneAsset.id);
            if (item == null)
            {
                Debug.LogWarning("Item not found: " + sceneAsset.slug);
                continue;
            }
            if (!(item is X_Asset)) continue;

            X_Asset x_asset = ((X_Asset)item);
            foreach (SaveGamePower power in sceneAsset.assignedPowers)
            {
                X_Power powerToLoad = x_asset.powers.GetPowerBySlug(power.slug);
                if (powerToLoad == null)
                {
                    Debug.LogWarning("Power not found: " + power.slug);
                }
            }
        }

        if(loadInventory)
        {
            List<PackItem> inventoryAssets = new List<PackItem>();
            foreach (SaveGameInventoryItem inventoryItem in saveGame.inventoryAssets)
            {
                inventoryAssets.Add(game.assets.talnovoAssetBundles.CreatePackItem(inventoryItem.slug, inventoryItem.assetName, inventoryItem.title));
            }
            game.gui.GetGuiEditor().editorButtons.inventory.SetupAssetInventory(inventoryAssets.ToArray());
        }

        // Set Level Style
        if(saveGame.currentStyleAsset == null)
        {
            // The fallback is the first scene asset whose assetName starts with "X_Style". If
            // there is none, the slug is null and SetStyle receives null.
            saveGame.currentStyleAsset = saveGame.assetsInScene.FirstOrDefault(x => x.assetName.StartsWith("X_Style"))?.slug;;
        }
        game.assets.SetStyle(saveGame.currentStyleAsset);

        // Set up all possible styles in scene
        foreach (PackItem packItemStyle in Game.game.assets.talnovoAssetBundles.allTalnovoStyles)
        {
            X_Item loadedStyle = game.assets.talnovoAssetBundles.GetLoadedItemBySlug(packItemStyle.slug);
            if (loadedStyle is X_Style)
            {
                game.assets.AddStyle(loadedStyle as X_Style);
            }
        }

        // Make sure Equipment is equipped
        SetupStackedSceneAssets(saveGame);

        // Set Player
        if (saveGame.currentPlayerAsset != 0)
        {
            X_Asset playerAsset = game.assets.GetAssetById(saveGame.currentPlayerAsset);
            game.assets.SetPlayable(playerAsset as X_FractionAsset, true);
            game.assets.SetPlayerAsset(playerAsset as X_FractionAsset);
        }

        // Create snapshot
        game.saveGameController.CreateSnapshot(false);

        isLoadingFromPack = false;

        game.saveGameController.currentLoadingSaveGame = null;
        OnRestoredScene(new SceneRestoreEventArgs(saveGame));
        
        // A save game opens in the editor; any other restore goes to play selection and starts
        // measuring play duration.
        if(isLoadingSaveGame)
        {
            game.gui.ChangeSubState(GuiSubState.editorActive);
        }
        else
        {
            game.gui.ChangeSubState(GuiSubState.playSelect);
            game.StartCoroutine(game.gui.MeasurePlayDuration());
        }
   }

    public void RestoreSnapshot(SaveGame snapshot)
    {
        isRestoringSnapshot = true;

        game.OnRestoreSnapshot();

        game.saveGameController.currentLoadingSnapshot = snapshot;

        // Every live asset starts as a removal candidate. Each asset the snapshot reuses by id is
        // struck off, and whatever remains is removed, so the scene ends up matching the snapshot.
        List<X_Asset> assetsToRemove = new List<X_Asset>();
        foreach (X_Asset asset in game.assets.assets)
        {
            assetsToRemove.Add(asset);
        }

        // Set up all assets in scene from snapshot
        isLoadingAssets = true;
        foreach (SaveGameSceneAsset sceneAsset in snapshot.assetsInScene)
        {
            X_Asset asset = SetupSceneAsset(sceneAsset);
            // A null result, for the style asset, a style item or an unloaded slug, removes
            // nothing from the list.
            if(asset != null) assetsToRemove.Remove(asset);
        }

        isLoadingAssets = false;

        foreach (X_Asset asset in assetsToRemove)
        {
            game.assets.RemoveAsset(asset);
        }
        assetsToRemove.Clear();

        // Rigidbodies frozen by SetupSceneAsset get their default constraints back before
        // equipment is re-attached.
        foreach (X_Asset activeAsset in game.assets.assets)
        {
            activeAsset._rigidbody.constraints = activeAsset.defaultRigidbodyConstraints;
        }

        // Make sure Equipment is equipped
        SetupStackedSceneAssets(snapshot);

        game.assets.SetStyle(snapshot.currentStyleAsset);

        game.saveGameController.snapshot = null;
        game.saveGameController.currentLoadingSaveGame = null;
        isRestoringSnapshot = false;
        game.saveGameController.currentLoadingSnapshot = null;

        game.scene.RemoveStuff();

        // This resumes the time that RestoreSceneRoutine paused.
        Time.timeScale = 1;
    }

    /// <summary>
    /// Returns null for the current style asset, for style items (which are added as styles) and
    /// for slugs that are not loaded.
    /// </summary>
    X_Asset SetupSceneAsset(SaveGameSceneAsset sceneAsset)
    {
        // The active style asset is left as it is. The style is applied separately through
        // SetStyle.
        if(game.assets.styleAsset && game.assets.styleAsset.id == sceneAsset.id)
        {
            return null;
        }

        X_Asset oldAsset = game.assets.GetAssetById(sceneAsset.id);

        // An asset already live with this id is updated in place. Otherwise one is created from
        // the loaded bundle item, and each creation counts toward initialAssetCount.
        bool didReferenceExisting = true;
        if (oldAsset == null)
        {
            didReferenceExisting = false;
            X_Item loadedObject = game.assets.talnovoAssetBundles.GetLoadedItemBySlug(sceneAsset.slug);
            if (loadedObject is X_Asset)
            {
                oldAsset = loadedObject as X_Asset;
            }
            else if (loadedObject is X_Style)
            {
                game.assets.AddStyle(loadedObject as X_Style);
                return null;
            }
        }

        X_Asset newAsset = oldAsset;
        if (!didReferenceExisting)
        {
            if (oldAsset == null) return null;
            game.assets.initialAssetCount++;
            newAsset = game.assets.AddAsset(oldAsset, sceneAsset.position, oldAsset.slug, sceneAsset.id);
        }

        // The freeze keeps physics from moving assets while they are placed; both callers restore
        // defaultRigidbodyConstraints afterwards.
        if (newAsset._rigidbody)
            newAsset._rigidbody.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;

        newAsset.name = sceneAsset.name;

        newAsset.transform.position = sceneAsset.position;
        newAsset.NotifyInitialRotation(sceneAsset.rotation);
        // A negative saved value means no override and becomes null. For example, customHitpoints
        // -1 gives null and 50 gives 50. The same rule applies to every custom field below.
        newAsset.CustomMaxHitpoints = sceneAsset.customHitpoints < 0 ? null : (int?)sceneAsset.customHitpoints;
        newAsset.CustomWeight = sceneAsset.customWeight < 0 ? null : (float?)sceneAsset.customWeight;

        X_CharacterAsset character = newAsset as X_CharacterAsset;
        if (character != null)
        {
            // Jump power passes through int, so a fractional value is cut off: 7.8 becomes 7.
            character.CustomJumpPower = sceneAsset.customJumpPower < 0 ? null : (float?)(int)sceneAsset.customJumpPower;
            character.CustomChargingDistance = sceneAsset.customChargingDistance < 0 ? null : (float?)sceneAsset.customChargingDistance;
            character.CustomShootingDistance = sceneAsset.customShootingDistance < 0 ? null : (float?)sceneAsset.customShootingDistance;
            character.CustomAttackPower = sceneAsset.customAttackPower < 0 ? null : (float?)sceneAsset.customAttackPower;
            character.CustomMovementSpeed = sceneAsset.customMovementSpeed < 0 ? null : (float?)sceneAsset.customMovementSpeed;
            character.CustomAiBehavior = sceneAsset.customAiBehavior < 0 ? null : (Talnovo.Ai.AiBehaviorType?)sceneAsset.customAiBehavior;
        }

        X_FractionAsset fractionAsset = newAsset as X_FractionAsset;
        if (fractionAsset != null)
        {
            fractionAsset.isPlayable = sceneAsset.isPlayable;
            fractionAsset.CustomFraction = sceneAsset.customFaction < 0 ? null : (Fraction?)sceneAsset.customFaction;
        }

        newAsset.isDead = sceneAsset.isDead;

        // Non-moveable assets are made kinematic, so physics forces can't move them once the
        // freeze is lifted.
        if (!newAsset.moveable && newAsset._rigidbody != null)
        {
            newAsset._rigidbody.isKinematic = true;
        }

        newAsset.SetScale(sceneAsset.scale, sceneAsset.targetScale, sceneAsset.createdScale);
        newAsset.ApplySkin(sceneAsset.activeSkinIndex);
        newAsset.DialogueData = sceneAsset.dialogueData;

        newAsset.CheckIfNeedsNotificationAndAdd();
        sceneAsset.assignedPowers.ForEach(power => newAsset.powers.AddPower((X_Power)game.assets.talnovoAssetBundles.GetLoadedItemBySlug(power.slug)));
        // The saved controls index is applied only when it is below the asset's control count.
        // With 2 controls, index 2 is skipped and the current controls are kept.
        if (newAsset.assetControls.Count > sceneAsset.activeControlsIndex)
        {
            newAsset.SetActiveControls(sceneAsset.activeControlsIndex);
        }
        newAsset.OnRestoreSnapshot();
        return newAsset;
    }

    /// <summary>
    /// Saved holder i is equipped to anatomy.allEquipmentHolders[i], so the saved holder order must
    /// match the asset's anatomy. Missing equipment or a missing holder asset is logged and skipped
    /// per item.
    /// </summary>
    void SetupStackedSceneAssets( SaveGame saveGame )
    {
        // Make sure Equipment is equipped
        foreach (SaveGameSceneAsset sceneAsset in saveGame.assetsInScene)
        {
            for (int i = 0; i < sceneAsset.savedEquipmentHolders.Count; i++)
            {
                SaveGameEquipmentHolder sceneEquipmentHolder = sceneAsset.savedEquipmentHolders[i];
                foreach (int equipmentId in sceneEquipmentHolder.savedStackedItems)
                {
                    X_Asset equipment = game.assets.GetAssetById(equipmentId);
                    if (equipment == null)
                    {
                        Debug.LogWarning("Equipment is null!");
                        continue;
                    }

                    X_Asset assetToEquipTo = game.assets.GetAssetById(sceneAsset.id);
                    if (assetToEquipTo == null)
                    {
                        Debug.LogWarning("Scene asset is null!");
                        continue;
                    }
                    
                    assetToEquipTo.anatomy.allEquipmentHolders[i].Equip(equipment);
                }
            }
        }
    }

    public bool IsLoading()
    {
        // True while any loading phase is active: asset creation, a pack load or a snapshot
        // restore.
        return isLoadingAssets || isLoadingFromPack || isRestoringSnapshot;
    }
}

/// <summary>
/// Carries the save game that was restored to RestoredScene subscribers.
/// </summary>
public class SceneRestoreEventArgs : System.EventArgs {
    public SaveGame RestoredSavegame { get; }
    
    public SceneRestoreEventArgs(SaveGame restoredSavegame) {
        RestoredSavegame = restoredSavegame;
    }
}
