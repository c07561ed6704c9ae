using UnityEngine;
 
public class AssetBundleInfo : MonoBehaviour
{
    /// <summary>
    /// Plain serialized number with no behaviour of its own; any reader compares against whatever
    /// is set in the Inspector.
    /// </summary>
    public int assetBundleVersion = 1;
}
