// Stand-in for the AssetBundle Manager's load operations (namespace AssetBundles): a coroutine can wait
// on one until it is done, then take the loaded asset from it.
using System;
using System.Collections;
using UnityEngine;

namespace AssetBundles
{
    public class AssetBundleLoadOperation : IEnumerator
    {
        // Null for an operation that is done as soon as it is made.
        readonly Func<bool> done;

        internal AssetBundleLoadOperation(Func<bool> done)
        {
            this.done = done;
        }

        internal bool IsDone
        {
            get { return done == null || done(); }
        }

        object IEnumerator.Current
        {
            get { return null; }
        }

        bool IEnumerator.MoveNext()
        {
            return !IsDone;
        }

        void IEnumerator.Reset()
        {
        }
    }

    public class AssetBundleLoadAssetOperation : AssetBundleLoadOperation
    {
        readonly string assetName;

        internal AssetBundleLoadAssetOperation(Func<bool> done, string assetName) : base(done)
        {
            this.assetName = assetName;
        }

        // The asset once loaded: the placeholder prefab of the asset's name. Null before the load is
        // done.
        public T GetAsset<T>() where T : UnityEngine.Object
        {
            return IsDone ? Placeholders.Prefab(assetName) as T : null;
        }
    }
}
