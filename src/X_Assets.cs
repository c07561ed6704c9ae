/*
 * Keeps the scene's asset registry: live assets sit in one list, and removed ones are deactivated
 * and parked in a pool for reuse. Alongside these it tracks fraction and playable assets, loaded
 * styles and the current player asset. AddAsset reuses a pooled object or instantiates one from
 * the loaded asset bundles, then positions, registers and initializes it, and on the master client
 * mirrors it over Photon. RemoveAsset strips powers, equipment and editor circles from the asset
 * and from every additionally selected asset, then returns them to the pool. Initialization must
 * run first, because almost every method reads the stored game reference.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Talnovo.Conditions;
using Talnovo.Multiplayer;
using Talnovo.UI.Localization;
using UnityEngine;
using UnityEngine.Analytics;

// ------------------------------------------------------------- //
// >> X_ASSETS
// ------------------------------------------------------------- //
public class X_Assets : MonoBehaviour
{
    // ------------------------------------------------------------- //
    // VARIABLES
    // ------------------------------------------------------------- //
    [HideInInspector]
    public HeightLine
        heightLine { get; set; }

    /// <summary>
    /// Set through SetActivatedEquipmentHolder, which also informs the currently dragged asset.
    /// </summary>
    public EquipmentHolder activatedEquipmentHolder { get; set; }
    /// <summary>
    /// Recomputed every frame in Update; true while at least one live asset's anatomy reports
    /// movement.
    /// </summary>
    public bool assetsAreMoving { get; set; }

    // DECLARE
    private Game game;

    /// <summary>
    /// Holds instantiated copies, not the styles passed to AddStyle, and at most one per slug;
    /// SwitchToNextStyle cycles through them in list order.
    /// </summary>
    private List<X_Style> loadedStyles = new List<X_Style>();

    // PUBLIC
    public List<X_Asset> assets = new List<X_Asset>();

    /// <summary>
    /// Removed assets wait here deactivated and parented under assetsPoolTransform until AddAsset
    /// finds them by slug or id and reactivates them.
    /// </summary>
    [HideInInspector]
    public List<X_Asset> assetsPool = new List<X_Asset>();

    /// <summary>
    /// Kept free of duplicates by AddToFractionAssetsList.
    /// </summary>
    public List<X_FractionAsset> fractionAssets = new List<X_FractionAsset>();
    /// <summary>
    /// Kept free of duplicates by AddToPlayableAssetsList; RemoveFromPlayableAssetsList picks the
    /// next current player asset from here.
    /// </summary>
    public List<X_FractionAsset> playableAssets = new List<X_FractionAsset>();
    /// <summary>
    /// Copied from the current player asset when it is set, so it stays at its old value if that
    /// asset's fraction changes later.
    /// </summary>
    public Fraction CurrentPlayerFraction = Fraction.Good;

    // MARK: - Hooks
    [HideInInspector]
    public List<ActionHook> onCreateAsset = new List<ActionHook>();

    /// <summary>
    /// Fired one second after a manual deletion, by which time the asset is already back in the
    /// pool.
    /// </summary>
    [HideInInspector]
    public List<ActionHook> onDeleteAsset = new List<ActionHook>();

    public List<X_Spawn> spawnPowers = new List<X_Spawn>();
    /// <summary>
    /// Invoked once per successful RemoveAsset call, and only with the primary asset, not with the
    /// additionally selected ones removed alongside it.
    /// </summary>
    public AssetEvent onRemoveAsset = new AssetEvent();

    [HideInInspector]
    public Transform assetsPoolTransform;

    /// <summary>
    /// Null when no asset is controlled; RemoveFromPlayableAssetsList clears it and may pick a
    /// replacement.
    /// </summary>
    public X_FractionAsset currentPlayerAsset;

    /// <summary>
    /// The active style; SetStyle and SwitchToNextStyle destylize the previous one before assigning
    /// the next.
    /// </summary>
    [HideInInspector]
    public X_Style styleAsset;

    [HideInInspector]
    public X_Blueprint blueprintAsset;

    [SerializeField]
    private GameObject heightLinePrefab;
    public GameObject teamCirclePrefab;

    /// <summary>
    /// Baseline for CheckAssetCount, which counts assets beyond this number; RemoveAllAssets resets
    /// it to 0.
    /// </summary>
    [HideInInspector]
    public int initialAssetCount;

    [HideInInspector]
    public UnityEngine.Material assetFadedMaterial;

    public UnityEngine.Material assetHighlightedMaterial;

    /// <summary>
    /// The 5 is only the initial capacity, not a limit on the number of entries.
    /// </summary>
    public List<X_Asset> dialogueAssets = new List<X_Asset>(5);

    public TalnovoAssetBundles talnovoAssetBundles;
    /// <summary>
    /// Once set, CheckAssetCount returns early, so the community overlay appears at most once per
    /// component lifetime.
    /// </summary>
    private bool alreadyShownCommunityOverlay;

    // ------------------------------------------------------------- //
    // >> INITIALIZATION
    // ------------------------------------------------------------- //
    public void Initialization(Game game)
    {
        // Stored before CreateHeightLine, because the height line is initialized with this
        // reference.
        this.game = game;

        CreateHeightLine();
        // Must be assigned in the scene, since AddAsset loads every non-pooled asset from it by
        // slug.
        talnovoAssetBundles.Initialization(this.game);
    }

    public List<X_Style> GetLoadedStyles()
    {
        // Returns the live list itself, so changes a caller makes to it affect the styles this
        // component cycles through.
        return this.loadedStyles;
    }

    // ------------------------------------------------------------- //
    // >> ON
    // ------------------------------------------------------------- //
    public void OnSubStateChange()
    {
        // Only live assets are notified; pooled assets miss substate changes while they are
        // inactive.
        foreach (X_Asset a in this.assets)
        {
            a.OnSubStateChange(this.game.gui.guiSubState);
        }
    }

    // ------------------------------------------------------------- //
    // >> CONTROL
    // ------------------------------------------------------------- //
    public void AddToFractionAssetsList(
        X_FractionAsset
            asset)
    {
        // Linear Contains check; adding an asset that is already listed does nothing.
        if (this.fractionAssets.Contains(
            asset))
        {
            return;
        }

        this.fractionAssets.Add(
            asset);
    }

    public void AddToPlayableAssetsList(
        X_FractionAsset
            asset)
    {
        if (this.playableAssets.Contains(
            asset))
        {
            return;
        }

        this.playableAssets.Add(
            asset);
    }

    public void RemoveFromPlayableAssetsList(
        X_FractionAsset
            asset)
    {
        // The flag is cleared even when the asset was never in the playable list.
        asset.isPlayable = false;

        if (this.playableAssets.Contains(
            asset))
        {
            // If this is the current player asset, transfer ownership to scene
            if (asset == this.currentPlayerAsset)
            {
                // Control of the removed asset goes back to the scene, so no client keeps owning
                // an asset nobody plays.
                asset.networking?.syncOwnership?.TransferOwnershipToScene();
                this.currentPlayerAsset = null;
            }

            this.playableAssets.Remove(
                asset);
        }

        // The search below runs only when no current player asset remains, which also covers the
        // case where one was already missing before this call.
        if (this.currentPlayerAsset)
        {
            return;
        }

        // The first remaining playable asset, in list order, is taken over by the local Photon
        // player and becomes current; if the list is empty, currentPlayerAsset stays null.
        foreach (X_FractionAsset fsAsset in this.playableAssets)
        {
            fsAsset.networking?.syncOwnership?.TransferOwnership(
                PhotonNetwork.player);
            this.SetPlayerAsset(
                fsAsset);
            break;
        }
    }

    public void RemoveFromFractionAssetsList(
        X_FractionAsset
            asset)
    {
        // Removing an asset that is not listed does nothing.
        this.fractionAssets.Remove(
            asset);
    }

    public void ClearFractionAssetsList()
    {
        this.fractionAssets.Clear();
    }

    // ------------------------------------------------------------- //
    // >> UPDATE
    // ------------------------------------------------------------- //
    void Update()
    {
        // Asset Moving State
        bool hasSomethingMoving = false;
        // Stops at the first moving asset; assets without an anatomy never count as moving.
        foreach (X_Asset a in this.assets)
        {
            if (!a.anatomy)
            {
                continue;
            }

            if (!a.anatomy.moving)
            {
                continue;
            }

            hasSomethingMoving = true;
            break;
        }

        this.assetsAreMoving = hasSomethingMoving;

        // Runs every frame, but CheckAssetCount usually returns early.
        this.CheckAssetCount();
    }

    private void CheckAssetCount()
    {
        // The prompt can only appear in the editor substate, only once, and only after a style has
        // been loaded.
        if (game.gui.guiSubState != GuiSubState.editorActive)
        {
            return;
        }
        if (alreadyShownCommunityOverlay)
        {
            return;
        }
        if (styleAsset == null)
        {
            return;
        }

        //Show the prompt after a few seconds of time, but check it only every second
        if ((int) Time.time % 10 == 0)
        {
            // Example: with initialAssetCount at 5 and 25 live assets, 20 were added and the
            // overlay is shown. The modulo test holds for every frame whose time falls in [0,1),
            // [10,11), [20,21) and so on, so the count is evaluated many frames in a row during
            // those windows.
            int addedAssetCount = this.assets.Count - this.initialAssetCount;
            if (addedAssetCount >= 20)
            {
                alreadyShownCommunityOverlay = true;
                this.game.gui.infosOverlay.ShowInfosOverlay(
                    this.game.gui.infosOverlay.defaultIcons[0],
                    "You're a talented creator!",
                    LocalizationManager.instance.GetLocalizedValue(
                        "Join our exclusive community to give us new ideas for Talnovo"),
                    "Ok",
                    "goToCommunity");
            }
        }
    }

    // Use coroutine so only one asset is deleted in case of multiple selections
    private IEnumerator ManuallyDeletedDelay(X_Asset asset)
    {
        // The one-second wait runs on this component, so stopping it or deactivating its object
        // cancels the pending hooks.
        yield return new WaitForSeconds(1);
        Core.TriggerHooks(this.onDeleteAsset, asset);
    }

    public void AssetManuallyDeleted(X_Asset asset)
    {
        // The coroutine starts before RemoveAsset, so the delete hooks still fire when deletion is
        // not allowed and nothing is removed.
        StartCoroutine(this.ManuallyDeletedDelay(asset));
        this.RemoveAsset(asset);
    }

    public void RemoveAsset(X_Asset asset)
    {
        // When deletion is not allowed, nothing is removed, the additional selection is kept and
        // onRemoveAsset is not raised.
        if (!ConditionHandler.AssetDeletion.IsAllowed())
        {
            return;
        }

        // clean up all the equipments
        if (asset.anatomy != null)
        {
            // Each equipment holder is told it is being removed before the asset leaves the live
            // list and goes to the pool.
            foreach (EquipmentHolder equipmentHolder in asset.anatomy.allEquipmentHolders)
            {
                equipmentHolder.OnRemove();
            }
        }

        this.RemoveOneAsset(
            asset);

        // Every additionally selected asset is removed along with the primary one, using the same
        // holder cleanup and pooling.
        foreach (X_Asset additionalAsset in this.game.controls.selectAndDrag.additionallySelected)
        {
            // clean up additional equipments
            if (additionalAsset.anatomy != null)
            {
                foreach (EquipmentHolder equipmentHolder in additionalAsset.anatomy.allEquipmentHolders)
                {
                    equipmentHolder.OnRemove();
                }
            }

            this.RemoveOneAsset(
                additionalAsset);
        }

        // Cleared afterwards, so a later RemoveAsset call does not try to remove the same
        // additional assets again.
        this.game.controls.selectAndDrag.additionallySelected.Clear();

        this.onRemoveAsset.Invoke(
            asset);
    }

    private void RemoveOneAsset(X_Asset asset)
    {
        // Powers are removed first, then the editor's equipment circles for each holder, then the
        // asset's own OnRemove, and only then is the asset moved to the pool.
        if (asset.powers)
        {
            asset.powers.RemoveAllPowers();
        }

        if (asset.anatomy)
        {
            foreach (EquipmentHolder equipmentHolder in asset.anatomy.allEquipmentHolders)
            {
                this.game.gui.GetGuiEditor().editorButtons.equipmentCircles.RemoveEquipmentCircle(
                    equipmentHolder.equipmentCircle);
            }
        }

        // OnRemove runs while the asset is still in the live list; Recycle is called afterwards by
        // AddToAssetsPool.
        asset.OnRemove();

        this.assets.Remove(
            asset);
        this.AddToAssetsPool(
            asset);
    }

    public void RemoveAllAssets(
        bool itemsOnly = false
        , bool quicksave = true)
    {
        // if quicksave, create the snapshot first, then remove the assets
        if (quicksave)
        {
            // The snapshot is taken before any removal, so it still contains every asset.
            this.game.saveGameController.CreateSnapshot(
                false);
        }

        // Got to do that to make sure we have an accurate list.
        List<X_Asset> assetsToRemove = new List<X_Asset>();

        // A separate list is needed because RemoveAsset changes this.assets, and changing a List
        // during foreach over it throws InvalidOperationException. Assets carrying an X_Style
        // component are skipped and stay.
        foreach (X_Asset asset in this.assets)
        {
            if (asset.GetComponent<X_Style>() == null)
            {
                assetsToRemove.Add(
                    asset);
            }
        }

        foreach (X_Asset asset in assetsToRemove)
        {
            this.RemoveAsset(
                asset);
        }

        // Resetting the baseline makes CheckAssetCount count every asset added from now on.
        this.initialAssetCount = 0;
    }

    public X_Asset GetPooledAsset(
        string slug)
    {
        // Returns the first pooled asset with that slug, or null; the object stays in the pool
        // until AddAsset removes it.
        foreach (X_Asset asset in this.assetsPool)
        {
            if (asset.slug == slug)
            {
                return asset;
            }
        }

        return null;
    }

    public X_Asset GetPooledAsset(
        int id)
    {
        // Returns the first pooled asset with that id, or null.
        foreach (X_Asset asset in this.assetsPool)
        {
            if (asset.id == id)
            {
                return asset;
            }
        }

        return null;
    }

    private int GetCurrentStyleIndex()
    {
        // Falls back to index 0 when styleAsset is not in the list, including when it is null.
        for (int i = 0; i < this.loadedStyles.Count; i++)
        {
            if (this.loadedStyles[i] == this.styleAsset)
            {
                return i;
            }
        }

        return 0;
    }

    public void SwitchToNextStyle()
    {
        // Snapshot first, so the style change can be restored.
        this.game.saveGameController.CreateSnapshot(
            false);
        int currentStyleIndex = this.GetCurrentStyleIndex();
        // Needs at least one loaded style, or indexing the empty list throws.
        this.loadedStyles[currentStyleIndex].Destylize();
        // Wraps around: with three styles, index 2 moves to index 0.
        this.styleAsset = this.loadedStyles[(currentStyleIndex + 1) % this.loadedStyles.Count];
        this.styleAsset.Initialization(
            this.game,
            -1);
    }

    public void SetStyle(
        string styleSlug)
    {
        // Asking for the already active slug does nothing, so the style is not destylized and
        // re-initialized.
        if (this.game.assets.styleAsset && this.game.assets.styleAsset.slug == styleSlug)
        {
            return;
        }

        // The current style is always destylized before any replacement is chosen.
        this.game.assets.styleAsset?.Destylize();
        // An empty or null slug re-initializes the current style, or falls back to the first
        // loaded style when there is none.
        if (string.IsNullOrEmpty(
            styleSlug))
        {
            if (this.game.assets.styleAsset != null)
            {
                this.game.assets.styleAsset.Initialization(
                    this.game,
                    -1);
            }
            else if (this.loadedStyles.Count > 0)
            {
                this.styleAsset = this.loadedStyles[0];
                this.styleAsset.Initialization(
                    this.game,
                    -1);
            }

            return;
        }

        // If no loaded style has the slug, styleAsset keeps pointing to the style that was just
        // destylized.
        foreach (X_Style style in this.loadedStyles)
        {
            if (style.slug != styleSlug)
            {
                continue;
            }

            this.styleAsset = style;
            this.styleAsset.Initialization(
                this.game,
                -1);

            break;
        }
    }

    public void AddStyle(
        X_Style style)
    {
        // A style whose slug is already loaded is ignored, so each slug is loaded once.
        foreach (X_Style loadedStyle in this.loadedStyles)
        {
            if (loadedStyle.slug != style.slug)
            {
                continue;
            }

            return;
        }

        // A copy is stored and parented under this object; the passed-in style itself is never
        // added.
        X_Style newStyle = Instantiate(
            style);
        newStyle.transform.parent = this.transform;
        this.loadedStyles.Add(
            newStyle);
    }

    public void LockAllAssets()
    {
        // Only live assets are locked; pooled ones are left unchanged.
        foreach (X_Asset asset in this.assets)
        {
            asset.Lock();
        }
    }

    // ------------------------------------------------------------- //
    // >> ADD ASSET
    // ------------------------------------------------------------- //
    public X_Asset AddAssetRaw(
        X_Asset asset
        , Vector3 position)
    {
        // The copy is not given an id, not registered, not pooled and not networked, so none of
        // the lookups here will find it.
        var copy = Instantiate(
            asset);
        copy.transform.position = position;
        return copy;
    }
    
    public X_Asset AddAsset(
        X_Asset asset
        , Vector3 position
        , string slug
        , int id = -1
        , int cloneFromID = -1)
    {
        // generate a new id or use the one that's been passed
        if (id == -1)
        {
            // -1 marks "no id given", so a fresh unique one is generated.
            id = Core.CreateUniqueInt();
        }

        // Each axis is clamped on its own: (150000, 3, -200000) becomes (99999, 3, -99999).
        position.x = Mathf.Clamp(position.x, -99999, 99999);
        position.y = Mathf.Clamp(position.y, -99999, 99999);
        position.z = Mathf.Clamp(position.z, -99999, 99999);

        X_Asset poolAsset;
        // The master client outside scene loading reuses a pooled object by slug. Everyone else,
        // and the master during loading, reuses one only by matching id.
        if (!this.game.sceneController.IsLoading() && PhotonNetwork.isMasterClient)
        {
            // search the asset pool for an already instantiated object
            poolAsset = this.GetPooledAsset(
                slug);
            // This matches only a pooled object whose isEquipped is set. That object is dropped
            // from the pool and null is returned, so callers of AddAsset must handle a null
            // result. When nothing is found by slug, the null-conditional yields null, which is
            // not equal to true, and the add goes ahead.
            if (poolAsset?.isEquipped == true)
            {
                Debug.LogError($"ERROR: Tried to add an equipped asset to the game! {slug}, id = {id}, cloneFromID = {cloneFromID}");
                this.game.assets.assetsPool.Remove(poolAsset);
                return null;
            }
        }
        else
        {
            poolAsset = this.GetPooledAsset(
                id);
        }

        bool isFromPool = poolAsset != null;
        // A pooled object keeps its own id, which overrides the passed or generated one before the
        // message below is sent.
        id = isFromPool ? poolAsset.id : id;

        // send the message
        if (PhotonNetwork.isMasterClient && !Game.game.sceneController.IsLoading())
        {
            // Only the master client outside loading announces the asset over Photon, with the
            // final id.
            PhotonInstantiate.AddAsset(
                slug
                , position
                , id
                , cloneFromID);
        }

        if (!isFromPool)
        {
            // Non-pooled assets are instantiated from the bundle copy, so the slug must already be
            // loaded there.
            X_Asset resource = (X_Asset) this.talnovoAssetBundles.GetLoadedItemBySlug(
                slug);
            poolAsset = Instantiate(
                resource);
        }
        else
        {
            // The reused object leaves the pool and is reactivated before it is placed.
            this.assetsPool.Remove(
                poolAsset);
            poolAsset.gameObject.SetActive(
                true);
        }

        if (poolAsset.networking)
        {
            // Networked assets are moved through their sync component, stamped with the Photon
            // time; other assets are placed directly.
            poolAsset.networking.syncTransform.Teleport(position, (float) PhotonNetwork.time);
        }
        else
        {
            poolAsset.transform.position = position;
        }

        // The asset joins the live list before Initialization, so lookups such as GetAssetById
        // find it during initialization.
        this.assets.Add(
            poolAsset);

        poolAsset.Initialization(
            this.game
            , id);

        // A cloneFromID other than -1 copies settings from the asset argument, not from an asset
        // looked up by that id.
        if (cloneFromID != -1)
        {
            this.SetupClonedAsset(
                poolAsset
                , asset
                , position);
        }

        poolAsset.transform.parent = this.transform;

        // The hooks receive the asset argument, not the returned instance.
        Core.TriggerHooks(
            this.onCreateAsset
            , asset);

        Analytics.CustomEvent(
            "AddAsset"
            , new Dictionary<string, object> {{"addedAssetName", poolAsset.name}});

        // Adding an asset clears the inventory selection.
        this.game.gui.guiEditor.editorButtons.inventory.SelectedItem = null;

        // Only the master client creates a network object, and only for assets that have no
        // networking component yet but are reported as needing one.
        if (PhotonNetwork.isMasterClient && !poolAsset.networking && X_Asset_Networking.AssetNeedsNetworking(poolAsset))
        {
            PhotonInstantiate.InstantiateNetworkObject(
                poolAsset
                , id
                , position
                , cloneFromID);
        }

        return poolAsset;
    }

    public X_Asset CloneAsset(
        X_Asset asset
        , Vector3 position
        , string slug
        , int id = -1)
    {
        // A null source yields null; the result can also be null when AddAsset rejects a pooled
        // equipped object.
        if (asset == null)
        {
            return null;
        }

        // Passing asset.id as cloneFromID is what makes AddAsset call SetupClonedAsset.
        X_Asset newAsset = this.AddAsset(
            asset
            , position
            , slug
            , id
            , asset.id);
        return newAsset;
    }

    private void SetupClonedAsset(
        X_Asset clonedAsset
        , X_Asset asset
        , Vector3 position)
    {
        clonedAsset.minY = asset.minY;

        // add powers
        foreach (X_Power power in asset.powers.powers)
        {
            // Powers are added from the source's list one by one, in its order.
            clonedAsset.powers.AddPower(
                power);
        }

        // add equipments
        for (int i = 0; i < asset.anatomy.allEquipmentHolders.Length; i++)
        {
            // Holders are paired by index, so the clone must have the same holder layout as the
            // source.
            EquipmentHolder holder = asset.anatomy.allEquipmentHolders[i];

            for (int j = 0; j < holder.stackedItems.Count; j++)
            {
                X_Asset stackedItem = holder.stackedItems[j];
                // The live scene instance of each stacked item is looked up by id; items with no
                // live instance are skipped with a warning.
                X_Asset sceneEquipment = this.game.assets.GetAssetById(
                    stackedItem.id);
                if (sceneEquipment == null)
                {
                    Debug.LogWarning(
                        "equipment is null!");
                    continue;
                }

                // Each piece of equipment is cloned through CloneAsset at the clone's position and
                // equipped into the matching holder, so equipment carrying equipment is cloned
                // recursively.
                clonedAsset.anatomy.allEquipmentHolders[i].Equip(
                    this.CloneAsset(
                        sceneEquipment
                        , position
                        , sceneEquipment.slug));
            }
        }

        // Rotation and uniform scale both come from the source; targetScale is used for all three
        // axes.
        clonedAsset.NotifyInitialRotation(
            asset.transform.rotation);
        clonedAsset.SetScale(
            asset.targetScale
            , asset.targetScale
            , asset.targetScale);

        // lets use the same skin
        clonedAsset.ApplySkin(
            asset.GetActiveSkinIndex());

        // lets overrite the health of the cloned asset
        clonedAsset.CustomMaxHitpoints = asset.CustomMaxHitpoints;

        // lets overrite the weight of the cloned asset
        clonedAsset.CustomWeight = asset.CustomWeight;

        // if asset is an X_CharacterAsset
        X_CharacterAsset characterAsset = clonedAsset as X_CharacterAsset;
        // Custom character values are copied only when both the source and the clone are character
        // assets.
        X_CharacterAsset originalCharacterAsset = asset as X_CharacterAsset;
        if (characterAsset != null && originalCharacterAsset != null)
        {
            // lets overrite the Custom Values
            characterAsset.CustomJumpPower = originalCharacterAsset.CustomJumpPower;
            characterAsset.CustomAiBehavior = originalCharacterAsset.CustomAiBehavior;
            characterAsset.CustomShootingDistance = originalCharacterAsset.CustomShootingDistance;
            characterAsset.CustomChargingDistance = originalCharacterAsset.CustomChargingDistance;
            characterAsset.CustomMovementSpeed = originalCharacterAsset.CustomMovementSpeed;
            characterAsset.CustomAttackPower = originalCharacterAsset.CustomAttackPower;
        }

        // if asset is a X_FractionalAsset
        X_FractionAsset fractionalAsset = clonedAsset as X_FractionAsset;
        // The custom fraction is copied only when both are fraction assets.
        X_FractionAsset originalFractionalAsset = asset as X_FractionAsset;
        if (fractionalAsset != null && originalFractionalAsset != null)
        {
            // lets overrite the Fraction Values
            fractionalAsset.CustomFraction = originalFractionalAsset.CustomFraction;
        }
    }

    // ------------------------------------------------------------- //
    // >> GETTER
    // ------------------------------------------------------------- //
    public X_Asset CheckIfAssetExists(
        string check)
    {
        // Uses GetComponent by type name and returns the first live asset that has such a
        // component, or null.
        foreach (X_Asset asset in this.assets)
        {
            if (asset.GetComponent(
                check))
            {
                return asset;
            }
        }

        return null;
    }

    public bool CheckIfAssetIsPlayerAsset(
        X_Asset check)
    {
        // Tests membership in fractionAssets, not in playableAssets.
        foreach (X_Asset asset in this.fractionAssets)
        {
            if (asset == check)
            {
                return true;
            }
        }

        return false;
    }

    public List<X_WinWhenPassedInTime> CheckIfAssetWithWinWhenPassedInTimePowerExists()
    {
        // Skips assets without powers, inactive ones and dead ones; one asset can contribute
        // several matching powers.
        List<X_WinWhenPassedInTime> winWhenPassedInTimePowers = new List<X_WinWhenPassedInTime>();
        foreach (X_Asset asset in this.assets)
        {
            if (!asset.powers || !asset.gameObject.activeInHierarchy || asset.isDead)
            {
                continue;
            }

            foreach (X_Power power in asset.powers.powers)
            {
                if (power is X_WinWhenPassedInTime)
                {
                    winWhenPassedInTimePowers.Add(power as X_WinWhenPassedInTime);
                }
            }
        }

        return winWhenPassedInTimePowers;
    }

    public List<X_Asset> CheckIfAssetWithPowerExists(
        string check)
    {
        // An asset with several powers of that slug is listed once, because of the Contains check.
        List<X_Asset> assetsWithPowers = new List<X_Asset>();
        foreach (X_Asset asset in this.assets)
        {
            if (!asset.powers || !asset.gameObject.activeInHierarchy || asset.isDead)
            {
                continue;
            }

            foreach (X_Power power in asset.powers.powers)
            {
                if (power.slug != check)
                {
                    continue;
                }

                if (!assetsWithPowers.Contains(
                    asset))
                {
                    assetsWithPowers.Add(
                        asset);
                }
            }
        }

        return assetsWithPowers;
    }

    public bool CheckIfAssetWithPowerAndEquipmentExists(
        string check)
    {
        foreach (X_Asset asset in this.assets)
        {
            // Unlike the two methods above, dead assets are not skipped here. The result is true
            // when some active asset has a power with this slug and at least one holder with a
            // stacked item.
            if (!asset.powers || !asset.gameObject.activeInHierarchy)
            {
                continue;
            }

            foreach (X_Power power in asset.powers.powers)
            {
                if (power.slug != check)
                {
                    continue;
                }
                // check power
                // check item
                if (asset.anatomy.allEquipmentHolders.Any(
                    equipmentHolder => equipmentHolder.stackedItems.Count > 0))
                {
                    return true;
                }
            }
        }

        return false;
    }

    // ------------------------------------------------------------- //
    // >> FRACTION ASSET
    // ------------------------------------------------------------- //
    public void SetPlayable(
        X_FractionAsset playerAsset
        , bool playable)
    {
        // A newly playable asset is added to the list; the current player asset is not changed
        // here.
        if (playable)
        {
            this.AddToPlayableAssetsList(
                playerAsset);
        }
        else
        {
            // Removal runs only for an asset currently marked playable, because
            // RemoveFromPlayableAssetsList can hand control to another asset.
            if (playerAsset.isPlayable)
            {
                this.RemoveFromPlayableAssetsList(
                    playerAsset);
            }
        }

        // The flag is set after the list update, so a value cleared inside
        // RemoveFromPlayableAssetsList ends up matching the argument.
        playerAsset.isPlayable = playable;
        playerAsset.UpdateSelectionCircle();
    }

    public void SetPlayerAsset(
        X_FractionAsset playerAsset)
    {
        // A null asset leaves the current player asset and fraction unchanged.
        if (!playerAsset)
        {
            return;
        }

        this.currentPlayerAsset = playerAsset;
        this.CurrentPlayerFraction = this.currentPlayerAsset.Fraction;
    }

    public void ChangeCurrentPlayerAsset(
        X_FractionAsset fromAsset
        , X_FractionAsset toAsset
        , bool mounting = false)
    {
        // early out if trying to assign the same player asset
        if (PhotonGame.IsGameRunning && fromAsset == toAsset)
        {
            return;
        }

        // The old asset's controls are stopped before the switch so that they do not keep running
        // alongside the new ones.
        fromAsset.SetSomeCurrentControls();
        if (fromAsset.activeControls)
        {
            fromAsset.activeControls.StopControls();
        }

        this.SetPlayerAsset(
            toAsset);

        // start controls
        toAsset.SetSomeCurrentControls();
        if (toAsset.activeControls)
        {
            toAsset.activeControls.StartControls();
        }
    }

    public void RemovePlayerAsset(
        X_FractionAsset playerAsset)
    {
        // Removal from the fraction list comes first, then from the playable list, which may pick
        // a new current player asset.
        this.RemoveFromFractionAssetsList(
            playerAsset);
        this.RemoveFromPlayableAssetsList(
            playerAsset);
    }

    public void DisplayAllEquipmentPossibilities(
        X_Asset other)
    {
        // Assets blocked from equipping show no circles at all.
        if (other.isBlockedToEquip)
        {
            // we cant equip this asset
            return;
        }

        // Every other live asset's holders are checked, and each holder that can accept the asset
        // in some way shows its circle; every live asset must have an anatomy here.
        foreach (X_Asset asset in this.assets)
        {
            if (asset == other)
            {
                continue;
            }

            // check every equipment
            foreach (EquipmentHolder equipmentHolder in asset.anatomy.allEquipmentHolders)
            {
                // can the equipmentHolder hold the other?
                if (equipmentHolder.CheckEquipmentMatchWithOther(
                        other)
                    != X_Asset.EquipType.None)
                {
                    equipmentHolder.ShowEquipmentCircleOnOff(
                        true);
                }
            }
        }
    }

    public void HideAllEquipmentPossibilities()
    {
        // Hides the circles on every live asset, including those DisplayAllEquipmentPossibilities
        // skipped.
        foreach (X_Asset asset in this.assets)
        {
            // check every equipment
            foreach (EquipmentHolder equipmentHolder in asset.anatomy.allEquipmentHolders)
            {
                equipmentHolder.ShowEquipmentCircleOnOff(
                    false);
            }
        }
    }

    public void SetActivatedEquipmentHolder(
        EquipmentHolder holder)
    {
        this.activatedEquipmentHolder = holder;
        // The dragged asset, if any, is told whether a holder is now active.
        if (this.game.controls.selectAndDrag.DraggedAsset())
        {
            this.game.controls.selectAndDrag.DraggedAsset().SmallAssetDown(
                holder != null);
        }
    }

    public X_Asset CheckIfUniquePowerAlreadyExists(
        X_Power power)
    {
        // Null is returned when no fraction asset has a power with this slug.
        X_Asset owner = null;
        // The last matching object in fractionAssets wins.
        foreach (X_FractionAsset fractionAsset in this.fractionAssets)
        {
            foreach (X_Power existingPower in fractionAsset.powers.powers)
            {
                if (existingPower.slug != power.slug)
                {
                    continue;
                }

                owner = fractionAsset;
                break;
            }
        }

        return owner;
    }

    public X_Asset GetAssetById(
        int id)
    {
        // Searches live assets only, so pooled assets with that id are not found.
        foreach (X_Asset asset in this.assets)
        {
            if (asset.id == id)
            {
                return asset;
            }
        }

        return null;
    }

    public X_FractionAsset GetPlayableAssetById(
        int id)
    {
        foreach (X_FractionAsset asset in this.playableAssets)
        {
            if (asset.id == id)
            {
                return asset;
            }
        }

        return null;
    }

    public X_FractionAsset GetFractionAssetById(
        int id)
    {
        foreach (X_FractionAsset asset in this.fractionAssets)
        {
            if (asset.id == id)
            {
                return asset;
            }
        }

        return null;
    }

    public X_Item GetItemById(
        int id)
    {
        // The active style is checked before the live assets, so it wins when an asset shares its
        // id.
        if (this.styleAsset && this.styleAsset.id == id)
        {
            return this.styleAsset;
        }

        return this.GetAssetById(
            id);
    }

    public X_Asset GetAssetBySlug(
        string slug)
    {
        foreach (X_Asset asset in this.assets)
        {
            if (asset.slug == slug)
            {
                return asset;
            }
        }

        return null;
    }

    public List<X_Asset> GetAssetsBySlug(string slug, bool includeStacked = false)
    {
        List<X_Asset> assetsWithSlug = new List<X_Asset>();

        foreach (X_Asset asset in this.assets)
        {
            if (asset.slug != slug)
            {
                continue;
            }

            // Assets inside a stack are left out unless includeStacked is true.
            if (!asset.isInStack || includeStacked)
            {
                assetsWithSlug.Add(asset);
            }
        }

        return assetsWithSlug;
    }

    /// <summary>
    /// Gets the closest asset of certain type.
    /// </summary>
    /// <returns>The closest asset of type to point.</returns>
    /// <param name="point">Point.</param>
    /// <param name="slug">closestAsset of type slug. If the slug is empty, the closest asset of any type is returned.</param>
    public X_Asset GetClosestAssetOfTypeToPoint(
        Vector3 point
        , string slug = "")
    {
        X_Asset closestAsset = null;
        float closestDistance = float.PositiveInfinity;
        foreach (X_Asset asset in this.assets)
        {
            // The distance test runs before the slug test. Example: assets at distance 3 with slug
            // B and 5 with slug A, asked for A, give A at 5. With no live assets, the result is
            // null.
            if (!(Vector3.Distance(
                      asset.transform.position
                      , point) < closestDistance))
            {
                continue;
            }

            if (!string.IsNullOrEmpty(
                    slug)
                && slug != asset.slug)
            {
                continue;
            }

            closestDistance = Vector3.Distance(
                asset.transform.position
                , point);
            closestAsset = asset;
        }

        return closestAsset;
    }

    // DOWNLOAD STUFF
    public IEnumerator GetIconRoutine(
        string url
        , GetIconCallback iconCallback)
    {
        // The coroutine yields until the request has finished.
        WWW www = new WWW(
            url);
        yield return www;
        if (www.error == null)
        {
            // The 128 by 128 ARGB32 texture without mipmaps is only a starting buffer;
            // LoadImageIntoTexture replaces its contents with the downloaded image.
            Texture2D texture = new Texture2D(
                128
                , 128
                , TextureFormat.ARGB32
                , false);
            www.LoadImageIntoTexture(
                texture);
            www.Dispose();
            iconCallback(
                texture);
        }
        else
        {
            // On error only a warning is logged and the callback is never invoked, so callers must
            // not rely on receiving a texture.
            Debug.LogWarning(
                www.error);
        }
    }

    // ------------------------------------------------------------- //
    // >> ASSETPOOL
    // ------------------------------------------------------------- //
    public void AddToAssetsPool(
        X_Asset
            asset)
    {
        // Recycle runs before deactivation, and only then is the asset added to the pool and
        // re-parented under assetsPoolTransform.
        asset.Recycle();
        asset.gameObject.SetActive(
            false);
        this.assetsPool.Add(
            asset);
        asset.transform.parent = this.assetsPoolTransform;
    }

    // ------------------------------------------------------------- //
    // >> HEIGHT LINE
    // ------------------------------------------------------------- //
    public float FindFlatBelowHeight(
        Vector3 origin)
    {
        // Casts straight down for up to 2000 units against ground and asset layers. The result is
        // 0 when nothing is hit, which cannot be told apart from a hit at height 0.
        float result = 0f;
        if (Physics.Raycast(
            origin
            , Vector3.down
            , out RaycastHit hitInfo
            , 2000f
            , (int) Controls.GroundAndAssetLayerMask))
        {
            result = hitInfo.point.y;
        }

        return result;
    }

    // CREATE

    private void CreateHeightLine()
    {
        // An existing height line is kept, so repeated Initialization calls do not create another
        // one.
        if (this.heightLine)
        {
            return;
        }

        // Instantiated at this object's position and parented to it, then initialized with the
        // game reference stored before this call.
        GameObject heightLineGo = Instantiate(
            this.heightLinePrefab
            , this.transform.position
            , Quaternion.identity);
        heightLineGo.transform.parent = this.transform;
        this.heightLine = heightLineGo.GetComponent<HeightLine>();
        this.heightLine.Initialization(
            this.game);
    }

    // ------------------------------------------------------------- //
    // >> DELEGATE
    // ------------------------------------------------------------- //
    // GET ICON
    public delegate void GetIconCallback(
        Texture2D iconTexture);
}
