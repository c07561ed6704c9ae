// Stand-in for the AssetBundle Manager (the engine maker's sample, namespace AssetBundles): the address
// bundles are loaded from, and asynchronous loads of an asset out of a bundle. With no bundle files, the
// asset loaded is the blank placeholder prefab of its name.
using System;

namespace AssetBundles
{
    public static class AssetBundleManager
    {
        public static string BaseDownloadingUrl { get; private set; } = "";

        public static void SetSourceAssetBundleUrl(string absolutePath)
        {
            BaseDownloadingUrl = absolutePath.EndsWith("/") ? absolutePath : absolutePath + "/";
        }

        // The manifest lists no bundle dependencies here, so there is nothing to wait for.
        public static AssetBundleLoadOperation Initialize()
        {
            return new AssetBundleLoadOperation();
        }

        // The manager would download the bundle from BaseDownloadingUrl + assetBundleName before handing
        // out the asset; with no bundle files, the load is done at once and hands out the placeholder.
        public static AssetBundleLoadAssetOperation LoadAssetAsync(string assetBundleName, string assetName, Type type)
        {
            return new AssetBundleLoadAssetOperation(assetName);
        }

        // Nothing was loaded into memory, so there is nothing to unload.
        public static void UnloadAssetBundle(string assetBundleName)
        {
        }
    }
}
