using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The shop from the start: a draft whose inventory holds the asset for sale, opened from the build tab.
public class ShopMoreTests
{
    static void Run(params string[] lines)
    {
        Commands commands = new Commands(TextWriter.Null);
        foreach (string line in lines)
        {
            commands.Run(line);
        }
    }

    static string Folder([CallerFilePath] string source = "")
    {
        return Path.GetDirectoryName(source);
    }

    // A long press on the inventory's asset for sale opens its info with the buy button; the stand-in store
    // answers unpaid: the user is told, nothing is unlocked, and restore finds nothing.
    [Fact]
    public void TheAssetForSaleInADraftsInventoryCannotBeBoughtUnpaid()
    {
        string data = Start.Load();
        File.Copy(Path.Combine(Folder(), "Data", "shop.json"), Path.Combine(data, "TalnovoSavegames", "shop.txt"));
        Run("tap Canvas/CreatorUI/Menu/Button_Build_New_Game", "frames 10", "call Draft(Clone) GameDetails.OpenDraft", "frames 100");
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
}
