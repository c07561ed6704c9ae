/*
 * Builds and manages the inventory panel's item buttons. SetupAssetInventory resolves pack slugs
 * to loaded items and creates one button per item, keeping every button in assetInventoryItems.
 * Click events on those buttons are subscribed in OnEnable and unsubscribed in OnDisable, so
 * RefreshInventory must run after buttons are added. Clicks toggle a single selection, marked by
 * the item's background circle. Initialization must run first, since later calls use game and
 * rect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inventory is responsible for keeping track and mostly displaying any of the player's acquired items and assets in the
/// the inventory overlay panel. This class can be used for going through owned items and see which play items and characters
/// a player already owns/possesses.
/// </summary>
public class Inventory : MonoBehaviour {
    // references
    private Game game;


    // prefabs
    public AssetInventoryItem assetInventoryItemPrefab;

    // definitions
    public InventoryItems assetInventoryLayoutGroup;
    public List<InventoryItem> assetInventoryItems = new List<InventoryItem>();


    // helpers
    [HideInInspector] public RectTransform rect;
    /// <summary>
    /// The highlighted item, or null when nothing is selected; at most one is highlighted.
    /// </summary>
    private InventoryItem selectedItem;

    // states
    public bool inventoryOnOff;

    public InventoryItem SelectedItem {
        get => selectedItem;
        // Clearing the selection turns off the old highlight; setting a non-null item leaves
        // turning its highlight on to the caller.
        set {
            if (value == null && selectedItem != null)
                selectedItem.backgroundCircle.enabled = false;
            
            selectedItem = value;
        }
    }

    /// <summary>
    /// Shows items whose slug equals any given slug and hides the rest; called with no slugs, every
    /// item is hidden.
    /// </summary>
    public void ShowOnlySpecificItems(params string[] slugs) {
        foreach (var item in assetInventoryItems) {
            if (slugs.Any(slug => slug == item.slug))
                item.Show();
            else
                item.Hide();
        }
    }

    /// <summary>
    /// Inverse filter; called with no slugs, every item is shown.
    /// </summary>
    public void ShowAllButSpecificItems(params string[] slugs) {
        foreach (var item in assetInventoryItems) {
            if (slugs.Any(slug => slug == item.slug))
                item.Hide();
            else
                item.Show();
        }
    }

    public Inventory Initialization(Game game) {
        this.game = game;
        rect = GetComponent<RectTransform>();

        return this;
    }

    /// <summary>
    /// Items added after enabling get no handler until RefreshInventory or a re-enable.
    /// </summary>
    void OnEnable() {
        for (var i = assetInventoryItems.Count - 1; i >= 0; i--) {
            assetInventoryItems[i].ClickedOnItem += Inventory_ClickedOnItem;
        }
    }

    void OnDisable() {
        for (var i = assetInventoryItems.Count - 1; i >= 0; i--) {
            assetInventoryItems[i].ClickedOnItem -= Inventory_ClickedOnItem;
        }
    }

    /// <summary>
    /// Unsubscribing first means each item ends with exactly one handler, never two.
    /// </summary>
    public void RefreshInventory() {
        OnDisable();
        OnEnable();
    }

    /// <summary>
    /// Clicking the selected item again deselects it; clicking another moves the highlight.
    /// Example: A is selected and B is clicked, so A's circle goes off and B is lit; clicking B
    /// again turns it off and leaves the selection null.
    /// </summary>
    void Inventory_ClickedOnItem(InventoryItem selectedItem) {
        if (SelectedItem != null) {
            SelectedItem.backgroundCircle.enabled = false;
            if (selectedItem.GetInstanceID() == SelectedItem.GetInstanceID()) {
                SelectedItem = null;
                return;
            }
        }

        SelectedItem = selectedItem;
        SelectedItem.backgroundCircle.enabled = true;
    }

    public void PressedCloseInventory() {
        DisplayHideInventory(!inventoryOnOff);
    }

    /// <summary>
    /// Slugs with no loaded item are skipped; hidden items are still created, only inactive.
    /// </summary>
    public void SetupAssetInventory(PackItem[] inventoryAssets) {
        foreach (PackItem packItem in inventoryAssets) {
            X_Item item = game.assets.talnovoAssetBundles.GetLoadedItemBySlug(packItem.slug);

            if (item == null)
                continue;

            // && binds tighter than ||, so the platform check limits only the for-sale clause.
            var hideInInvetory =
                !(item is X_Asset) || (item as X_Asset).hideInInventory ||
                TalnovoShop.IsAssetForSale((item as X_Asset).slug) && !TalnovoShop.inAppPurchasesAvailabeOnThisPlatform();

            InstantiateInventoryAsset(item, !hideInInvetory);
        }
    }

    /// <summary>
    /// Hides by moving the panel far off-screen rather than deactivating it, which would run
    /// OnDisable and drop the click subscriptions.
    /// </summary>
    public void DisplayHideInventory(bool onOff) {
        inventoryOnOff = onOff;
        rect.position = onOff ? Vector3.zero : new Vector3(0, -10000, 0);
    }

    public void UpdateInventoryItemUponSuccessfulInAppPurchase(string productID) {
        try {
            foreach (InventoryItem inventoryItem in assetInventoryItems) {
                // only single out individual packs based on identifiers
                if (string.CompareOrdinal(inventoryItem.slug, productID) != 0)
                    continue;

                // notice the icon's loss of transparency
                Image image = inventoryItem.image;
                if (image)
                    image.sprite = inventoryItem.item.icon;
            }
        }
        catch (Exception e) {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Creates a button under the layout group, resets its scale after reparenting and registers
    /// it. For a purchasable asset, the normal icon is used if the asset is on this device or was
    /// bought, and the purchase icon if it can be bought. Returns the given item.
    /// </summary>
    public X_Item InstantiateInventoryAsset(X_Item asset, bool visibleInInventory) {
        InventoryItem instantiatedInventoryAsset = null;

        instantiatedInventoryAsset = Instantiate(assetInventoryItemPrefab);
        instantiatedInventoryAsset.Initialize(asset, game, assetInventoryLayoutGroup);
        instantiatedInventoryAsset.transform.SetParent(assetInventoryLayoutGroup.transform);

        // scale reset
        instantiatedInventoryAsset.rect.localScale = Vector3.one;

        assetInventoryItems.Add(instantiatedInventoryAsset);
        instantiatedInventoryAsset.gameObject.SetActive(visibleInInventory);

        // Talnovo Stores / IAPs
        if (TalnovoShop.inAppPurchasesAvailabeOnThisPlatform() && TalnovoShop.IsAssetForSale(asset.slug)) {
            Debug.Log($"IAP / (inventory) :: Recognized '{asset.slug}' as purchasable item. Processing.");

            // check whether or not the asset was purchased before
            if (TalnovoShop.IsAssetOnThisDevice(asset.slug))
                instantiatedInventoryAsset.image.sprite = asset.icon;

            // check whether asset has been purchased before
            else if (TalnovoShop.HasAssetBeenPurchased(asset.slug))
                instantiatedInventoryAsset.image.sprite = asset.icon;

            // display that a purchase is required
            else if (TalnovoShop.CanPurchase(asset.slug))
                instantiatedInventoryAsset.image.sprite = asset.iapIcon;
        }

        return asset;
    }

    public void ActivateHiddenItemInInventory(InventoryItem item) {
        item.gameObject.SetActive(true);
    }

    public void RemoveItemOutOfInventory(string slug) {
        InventoryItem inventoryItem = GetInventoryItemBySlug(slug);
        Destroy(inventoryItem.gameObject);
        assetInventoryItems.Remove(inventoryItem);
    }

    /// <summary>
    /// Destroys the buttons whose item is a live X_Asset after unloading their audio, then clears
    /// the whole list.
    /// </summary>
    public Inventory ClearAssetInventory() {
        for (int i = 0; i < assetInventoryItems.Count; i++) {
            if (assetInventoryItems[i].item is X_Asset asset && asset) {
                asset.UnloadAudio();

                Destroy(assetInventoryItems[i].gameObject);
            }
        }

        assetInventoryItems.Clear();
        return this;
    }

    public InventoryItem GetInventoryItemBySlug(string slug) {
        if (string.IsNullOrEmpty(slug))
            return null;

        foreach (AssetInventoryItem inventoryItem in assetInventoryItems) {
            if (inventoryItem.slug == slug)
                return inventoryItem;
        }

        return null;
    }

    public void PressedCollectionButton() {
        game.gui.OpenCollection();
    }
}
