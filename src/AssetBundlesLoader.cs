/*
 * Keeps a scene-persistent registry of loaded asset bundles. The first instance to run
 * Initialization becomes the static shared loader and survives scene loads. Other code fills the
 * public list, and this class looks bundles up by name or unloads them all at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class AssetBundlesLoader : MonoBehaviour
{
    public static AssetBundlesLoader assetBundlesLoader;
    public List<AssetBundle> currentlyLoadedAssetBundles = new List<AssetBundle>();
    private bool isInitialized;

    public void Initialization()
    {
        if (isInitialized) return;

        // Only the first instance registers. A later one stays unregistered and is left for
        // PersistenDataHandler to destroy.
        if (assetBundlesLoader == null)
        {
            assetBundlesLoader = this;
            DontDestroyOnLoad(this.gameObject);
        }

        isInitialized = true;
    }

    public void UnloadAllLoadedAssetbundles()
    {
        foreach (AssetBundle assetBundle in currentlyLoadedAssetBundles)
        {
            if (assetBundle != null)
            {
                // Passing true also unloads objects already loaded from the bundle. Null entries
                // are skipped, and the list is emptied afterwards.
                assetBundle.Unload(true);
            }
        }
        currentlyLoadedAssetBundles.Clear();
    }

    public AssetBundle GetLoadedAssetBundleByName(string slug)
    {
        AssetBundle current = null;
        // Linear search that returns the first bundle whose name equals slug, or null when none
        // matches.
        foreach (AssetBundle assetBundle in currentlyLoadedAssetBundles)
        {
            if (assetBundle.name == slug)
            {
                current = assetBundle;
                break;
            }
        }
        return current;
    }
}
