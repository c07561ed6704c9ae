// Stand-in for the AssetBundle Manager's load operations (namespace AssetBundles): a coroutine can wait
// on one until it is done, then take the loaded asset from it. With no bundle files to download, each is
// done as soon as it is made.
using System.Collections;
using UnityEngine;

namespace AssetBundles
{
    public class AssetBundleLoadOperation : IEnumerator
    {
        internal AssetBundleLoadOperation()
        {
        }

        object IEnumerator.Current
        {
            get { return null; }
        }

        bool IEnumerator.MoveNext()
        {
            return false;
        }

        void IEnumerator.Reset()
        {
        }
    }

    public class AssetBundleLoadAssetOperation : AssetBundleLoadOperation
    {
        readonly string assetName;

        internal AssetBundleLoadAssetOperation(string assetName)
        {
            this.assetName = assetName;
        }

        // The asset loaded: the placeholder prefab of the asset's name.
        public T GetAsset<T>() where T : UnityEngine.Object
        {
            return Placeholders.Prefab(assetName) as T;
        }
    }
}
