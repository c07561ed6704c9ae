/*
 * Serializable record of one starting asset: its slug with a position, rotation and scale, as held
 * in X_Style.startingAssets.
 */
using UnityEngine;

[System.Serializable]
public class StartingAssetsListItem
{
    public string slug;
    public Vector3 position;
    public Quaternion rotation;
    public Vector3 scale;

    public StartingAssetsListItem(string slug, Vector3 position, Quaternion rotation, Vector3 scale) {
        this.slug = slug;
        this.position = position;
        this.rotation = rotation;
        this.scale = scale;
    }

}
