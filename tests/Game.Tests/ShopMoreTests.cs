using UnityEngine;
using Xunit;
using static Start;

// The shop from the start: a draft whose inventory holds the asset for sale, opened from the build tab.
public class ShopMoreTests
{
    // A long press on the inventory's asset for sale opens its info with the buy button; the stand-in store
    // answers unpaid: the user is told, nothing is unlocked, and restore finds nothing.
    [Fact]
    public void TheAssetForSaleInADraftsInventoryCannotBeBoughtUnpaid()
    {
        OpenDraft("shop");
        InventoryItem item = Commands.Find("AssetInventoryItem(Clone)#2").GetComponent<InventoryItem>();
        Assert.Equal("x_knighthero", item.item.slug);
        Assert.Same(item.item.iapIcon, item.image.sprite);

        Run("hold AssetInventoryItem(Clone)#2 1", "frames 30");
        Assert.Equal("KnightHero", Game.game.gui.assetInfoOverlay.title.text);
        Assert.True(Commands.Find("Canvas/AssetInfoOverlay/Button_Purchase").activeInHierarchy);

        Run("tap Canvas/AssetInfoOverlay/Button_Purchase", "frames 60");
        Assert.Equal("Oops!", Game.game.gui.alertOverlay.title.text);
        Run("tap Canvas/AlertOverlay/okButton", "tap Canvas/AssetInfoOverlay/Button_Restore", "frames 60");
        Assert.False(TalnovoShop.HasAssetBeenPurchased("x_knighthero"));
        Assert.False(PlayerPrefs.HasKey("purchases"));
        Assert.Same(item.item.iapIcon, item.image.sprite);
    }

    [Fact]
    public void TheAssetInfosCloseButtonClosesIt()
    {
        OpenDraft("shop");
        Run("hold AssetInventoryItem(Clone)#2 1", "frames 30", "tap Canvas/AssetInfoOverlay/Button_Close", "frames 5");

        Assert.False(Shown("Canvas/AssetInfoOverlay"));
    }
}
