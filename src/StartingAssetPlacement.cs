using UnityEngine;

public class StartingAssetPlacement : MonoBehaviour
{
    public X_Style styleAsset;

    public StartingAssetPlacement()
    {
    }

    /// <summary>
    /// Iterates over all direct children in "StartingAssets" GameObject and stores their transform
    /// along with their corresponding slugId (filename of the asset bundle) in the X_Style component
    /// </summary>
    public void StoreStartingAssetsPlacement()
    {
        // Cleared first so repeated calls replace entries instead of adding duplicates.
        // GetComponentsInChildren finds X_Asset at any depth and on this object, recording world
        // position and rotation with local scale.
        styleAsset.startingAssets.Clear();

        // Iterate over all GameObjects in child
        foreach (X_Asset asset in this.transform.GetComponentsInChildren<X_Asset>())
        {
            // Create a new StartingAssetsListItem-object with the iterated assets slug id and transform
            StartingAssetsListItem item = new StartingAssetsListItem(asset.slug, asset.transform.position, asset.transform.rotation, asset.transform.localScale);

            // Store this new object in a list in X_Styles called startingAssets (we can then employ a json utility to serialize them all to a string)
            styleAsset.startingAssets.Add(item);
        }
    }

    /// <summary>
    /// We can call this method from "GameObject.OnAfterBackgroundCreation()" to revert any previous changes made when iterating (for example if we go back to the build menu after selecting another BG)
    /// </summary>
    public void ClearStartingAssetsList()
    {
        styleAsset.startingAssets.Clear();
    }
}
