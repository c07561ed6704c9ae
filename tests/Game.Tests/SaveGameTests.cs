using UnityEngine;
using Xunit;

public class SaveGameTests
{
    [Fact]
    public void ASaveGameWrittenAsJsonReadsBackTheSame()
    {
        SaveGame save = new SaveGame("42") { name = "Castle", currentPlayerAsset = 7, isMultiplayer = true };
        save.assetsInScene.Add(new SaveGameSceneAsset
        {
            id = 7,
            name = "X_Knight",
            slug = "x_knight",
            position = new Vector3(1, 2, 3),
            rotation = Quaternion.Euler(0, 90, 0),
            scale = Vector3.one * 2,
            customHitpoints = 50
        });
        save.inventoryAssets.Add(new SaveGameInventoryItem("x_knight", "X_Knight", "Knight"));

        SaveGame read = JsonUtility.FromJson<SaveGame>(JsonUtility.ToJson(save));

        Assert.Equal(JsonUtility.ToJson(save), JsonUtility.ToJson(read));
        SaveGameSceneAsset asset = Assert.Single(read.assetsInScene);
        Assert.Equal(new Vector3(1, 2, 3), asset.position);
        Assert.Equal(-1f, asset.customWeight);
        Assert.Equal("Knight", Assert.Single(read.inventoryAssets).title);
        Assert.Null(read.fileInfo);
    }
}
