// Stand-in for the engine's AssetBundle, AssetBundleRequest and Caching (UnityEngine): a bundle holds its
// name, and an asset loaded from it is the blank placeholder asset of that name (see Resources); the
// cache holds which bundle addresses were downloaded in which version, in this run.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        // For the download handlers: the bundle a download gave, named as the engine names it.
        internal AssetBundle(string name)
        {
            this.name = name;
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return (T)Resources.Asset(name, typeof(T));
        }

        // Without a type, the asset of that name is the bundle's prefab.
        public AssetBundleRequest LoadAssetAsync(string name)
        {
            return LoadAssetAsync(name, typeof(Object));
        }

        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            return new AssetBundleRequest(Resources.Asset(name, type));
        }

        // The bundle object is gone afterwards; the placeholder assets are shared, so they stay.
        public void Unload(bool unloadAllLoadedObjects)
        {
            destroyed = true;
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        internal AssetBundleRequest(Object asset)
        {
            this.asset = asset;
        }

        public Object asset { get; }
    }

    public static class Caching
    {
        static readonly HashSet<(string, int)> cached = new HashSet<(string, int)>();

        public static bool ready
        {
            get { return true; }
        }

        public static bool ClearCache()
        {
            cached.Clear();
            return true;
        }

        public static bool IsVersionCached(string url, int version)
        {
            return cached.Contains((url, version));
        }

        // For the download handlers: a bundle downloaded with a version number is kept in the cache.
        internal static void Store(string url, int version)
        {
            cached.Add((url, version));
        }
    }
}
