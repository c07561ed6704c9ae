using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadAssetBundlesTest : MonoBehaviour {

    IEnumerator Start() {
		string url = string.Format("{0}/../AssetBundlesiOS/{1}", Application.dataPath, "feather_frenzy");
		Debug.Log(url);
        // LoadFromCacheOrDownload needs the cache to be ready, so this waits one frame at a time
        // until it is.
        while (!Caching.ready) {
            yield return null;
        }

        // Wait for the bundle to load
        WWW www = WWW.LoadFromCacheOrDownload(url, 1);
        yield return www;

        AssetBundle bundle = www.assetBundle;

        AssetBundleRequest request = bundle.LoadAssetAsync("x_car", typeof(GameObject));

		yield return request;

		GameObject block = request.asset as GameObject;

		Debug.Log(block);

		// Instantiate runs before Unload(false), which leaves the loaded assets in memory.
		Instantiate(block);

		// Unload the AssetBundles compressed contents to conserve memory
		bundle.Unload(false);

		// Frees the memory from the web stream
		www.Dispose();

		www = null;
	}
}
