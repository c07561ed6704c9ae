using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using static Start;

// The shop from the start: a draft whose inventory holds the asset for sale, opened from the build tab.
public class ShopTests
{
    // A long press on the inventory's asset for sale opens its info with the buy button; the stand-in store
    // answers unpaid: the user is told, nothing is unlocked (placed, its context menu stays closed), and
    // restore finds nothing. Only a paid purchase unlocks it, and it stays unlocked on the next start; the
    // info's close button closes it.
    [Fact]
    public void TheAssetForSaleInADraftsInventoryIsUnlockedOnlyByAPaidPurchase()
    {
        string data = OpenDraft("shop");
        InventoryItem item = Commands.Find("AssetInventoryItem(Clone)#2").GetComponent<InventoryItem>();
        Assert.Equal("x_knighthero", item.item.slug);
        Assert.Same(item.item.iapIcon, item.image.sprite);

        Run("hold AssetInventoryItem(Clone)#2 1", "frames 30");
        Assert.Equal("KnightHero", Game.game.gui.assetInfoOverlay.title.text);
        Assert.Equal("USD 0.00", Game.game.gui.assetInfoOverlay.priceLabel.text);
        Assert.True(Shown("Canvas/AssetInfoOverlay/Button_Purchase"));

        Run("tap Canvas/AssetInfoOverlay/Button_Purchase", "frames 60");
        Assert.Equal("Oops!", Game.game.gui.alertOverlay.title.text);
        Assert.True(Shown("Canvas/AlertOverlay/okButton"));
        Run("tap Canvas/AlertOverlay/okButton", "tap Canvas/AssetInfoOverlay/Button_Restore", "frames 60");
        Assert.False(TalnovoShop.HasAssetBeenPurchased("x_knighthero"));
        Assert.False(PlayerPrefs.HasKey("purchases"));
        Assert.Same(item.item.iapIcon, item.image.sprite);
        Assert.True(Shown("Canvas/AssetInfoOverlay/Button_Purchase"));
        Run("drag AssetInventoryItem(Clone)#2 1100 600", "frames 20", "touch 300 300", "touch 1100 600");
        Assert.Equal("x_knighthero", Game.game.controls.selectAndDrag.GetSelectedAsset().slug);
        Assert.False(Game.game.gui.GetContextMenu().gameObject.activeSelf);

        StandInStore.answerPaid = true;
        Run("tap Canvas/AssetInfoOverlay/Button_Purchase", "frames 1");
        Assert.Same(item.item.icon, item.image.sprite);
        Assert.False(Shown("Canvas/AssetInfoOverlay/Button_Purchase"));
        Run("touch 300 300", "touch 1100 600");
        Assert.True(Game.game.gui.GetContextMenu().gameObject.activeSelf);

        Start.Load(120, data);
        EditDraft();
        Run("hold AssetInventoryItem(Clone)#2 1", "frames 30");
        Assert.True(TalnovoShop.HasAssetBeenPurchased("x_knighthero"));
        Assert.Equal("You have already purchased x_knighthero", Game.game.gui.assetInfoOverlay.alreadyPurchasedLabel.text);
        Assert.False(Shown("Canvas/AssetInfoOverlay/Button_Purchase"));
        Run("tap Canvas/AssetInfoOverlay/Button_Close", "frames 5");
        Assert.False(Shown("Canvas/AssetInfoOverlay"));
    }
}
