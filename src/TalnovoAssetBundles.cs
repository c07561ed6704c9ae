/*
 * Loads X_Item prefabs from asset bundles, either through AssetBundleManager in simulation mode or
 * by downloading versioned bundles with UnityWebRequest. Results are kept in LoadedItems, so later
 * lookups by slug skip the load. Each loading coroutine yields its item as its last value, and
 * callers read it from ReturnDataCoroutine's result. LoadListOfAssets drives the main path: it
 * loads the requested packs in parallel through TalnovoCoroutineSyncer, then loads the starting
 * powers of every loaded X_Asset the same way, then fills the editor inventory. Loading an asset
 * also loads the items named in its loot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using AssetBundles;
using System.IO;
using System;
using System.Linq;

public class TalnovoAssetBundles : MonoBehaviour {

    /// <summary>
    /// Hold the enumerators that LoadListOfAssets starts for the asset pass and for the power pass.
    /// </summary>
    public IEnumerator loadAllRequiredAssetBundles;
    public IEnumerator loadAllRequiredPowerBundles;

    Game game;

    public string allAssetsJSON;
    public string allPowersJSON;

    public List<PackItem> allTalnovoAssets = new List<PackItem>();
    public List<PackItem> allTalnovoPowers = new List<PackItem>();
    public List<PackItem> allTalnovoStyles = new List<PackItem>();

    /// <summary>
    /// Asset names already requested remotely. GetRemoteAssetBundle adds a name before downloading,
    /// so a second request for that name yields nothing until ClearAllLoadedBundles or
    /// Initialization empties the set.
    /// </summary>
    public HashSet<string> allLoadedBundles = new HashSet<string>();

    /// <summary>
    /// Items loaded so far, searched linearly by GetLoadedItemBySlug and emptied by
    /// ClearLoadedItems.
    /// </summary>
    public List<X_Item> LoadedItems = new List<X_Item>();

    /// <summary>
    /// Shared by every LoadAllRequiredAssetBundles call: entries are appended, and the whole list
    /// is passed to DoSimultaneously.
    /// </summary>
    readonly List<IEnumerator> operations = new List<IEnumerator>();

    // Variable for internal use: determines whether the Assetbundle system has finished initializing.
    bool _isInitialized;

    public void Initialization(Game game)
    {
        this.game = game;
        
        AssetBundleManager.SetSourceAssetBundleUrl("https://bundles.example/");
        StartCoroutine(AssetBundleManagerInitialization());

        allLoadedBundles.Clear();
    }
    // Initializes the AssetBundleManager, get the Asset ByName
    IEnumerator AssetBundleManagerInitialization()
    {
        // Outside simulation mode the manager is not initialized, and _isInitialized keeps its
        // current value.
        if(!game.AssetBundleSimulationMode())
            yield break;

        var initializeRequest = AssetBundleManager.Initialize();
        if (initializeRequest != null)
            yield return StartCoroutine(initializeRequest);

        // Set only after Initialize's request, if there is one, has completed.
        // GetAssetBundleInSimulationMode waits on this flag.
        _isInitialized = true;
    }

    /// <summary>
    /// Resolves a pack to its X_Item in three steps: first a bundle already held by
    /// AssetBundlesLoader, looked up by the slug as given; then an item in LoadedItems with the
    /// normalized slug; then a fresh load chosen by simulation mode. In every case the item is the
    /// final value yielded.
    /// </summary>
    public IEnumerator GetAssetBundle(PackItem packAsset)
    {
        var alreadyLoadedAssetBundle = AssetBundlesLoader.assetBundlesLoader.GetLoadedAssetBundleByName(packAsset.slug);
        if (alreadyLoadedAssetBundle != null) {
            GameObject assetGameObject = alreadyLoadedAssetBundle.LoadAsset<GameObject>(packAsset.assetName);
            X_Item componentItem = assetGameObject.GetComponent<X_Item>();
            yield return componentItem;
            yield break;
        }

        X_Item item = GetLoadedItemBySlug(Core.CheckAssetBundleSlug(packAsset.slug));
        if(item != null) {
            yield return item;
            yield break;
        }

        var getAssetBundleRoutine = new ReturnDataCoroutine(game, game.AssetBundleSimulationMode() ? GetAssetBundleInSimulationMode(packAsset) : GetRemoteAssetBundle(packAsset));

        yield return getAssetBundleRoutine.coroutine;
        // The loader's result is yielded again so that it becomes this coroutine's last value.
        yield return getAssetBundleRoutine.result;
    }
    // Loads Asset from Local AssetBundle.
    IEnumerator GetAssetBundleInSimulationMode(PackItem packAsset)
    {
        // Wait until the AssetBundleManager is initialized
        while (!_isInitialized)
            yield return StartCoroutine(AssetBundleManagerInitialization());

        // Load asset from assetBundle. AssetBundleManager looks in AssetBundleSimulation folder (in Editor only) for the Asset (not for the AssetBundle)
        var request = AssetBundleManager.LoadAssetAsync(Core.CheckAssetBundleSlug(packAsset.slug), Core.CheckAssetName(packAsset.assetName), typeof(GameObject));
        // A null request logs a warning and ends the coroutine without yielding an item.
        if (request == null)
        {
            Debug.LogWarning($"Request failed!");
            yield break;
        }

        yield return StartCoroutine(request);

        // Get the asset.
        GameObject gObj = request.GetAsset<GameObject>();
        // A missing GameObject is logged with its slug, and the coroutine ends with an exception.
        if(gObj == null) {
            Debug.LogError(packAsset.slug);
            throw new Exception();
        }

        X_Item gObjItemComponent = gObj.GetComponent<X_Item>();
        // The bundle is released by slug after the component reference has been read, and that
        // component is then yielded as the result.
        AssetBundleManager.UnloadAssetBundle(packAsset.slug);
        yield return gObjItemComponent;
    }

    IEnumerator GetRemoteAssetBundle(PackItem packAsset) {

        // Keyed by asset name. A repeated name ends here without yielding an item.
        if (allLoadedBundles.Contains(packAsset.assetName))
        {
            yield break;
        }
        allLoadedBundles.Add(packAsset.assetName);

        bool hasError = false;
        X_Item gObjItemComponent = null;

        // Caching must be ready before IsVersionCached and the versioned request below can be
        // used.
        while (!Caching.ready)
            yield return null;

        // The URL is built as BaseDownloadingUrl/assetBundleVersion/normalized slug; for version 7
        // it becomes base/7/slug. Uri.AbsoluteUri turns the combined path into an absolute,
        // escaped URI.
        string assetBundleBaseDownloadPath = Path.Combine(AssetBundleManager.BaseDownloadingUrl, Game.assetBundleVersion.ToString());
        string assetBundlePath = Path.Combine(assetBundleBaseDownloadPath, Core.CheckAssetBundleSlug(packAsset.slug));
        Uri uri = new Uri(assetBundlePath);
        string assetBundleUri = uri.AbsoluteUri;

        if (!Caching.IsVersionCached(assetBundleUri, Game.assetBundleVersion))
        {
            Debug.Log("No cached version found for this asset: " + packAsset.assetName);
            // Applies only to x_blueprint: if the current version is not cached but the previous
            // version is, the whole cache is cleared before downloading.
            if (packAsset.assetName.Equals("x_blueprint") && Caching.IsVersionCached(assetBundleUri, Game.assetBundleVersion - 1))
            {
                Debug.LogError("Clearing Cache to free up space because previous version found of AssetBundle " + packAsset.assetName);
                Caching.ClearCache();
            }
        }

        // Passing the version makes Unity use the cached copy of that version if present and
        // download it otherwise. A CRC of 0 skips the CRC check.
        UnityWebRequest www = UnityWebRequest.GetAssetBundle(assetBundleUri, (uint)Game.assetBundleVersion, 0);
        yield return www.SendWebRequest();
        if (string.IsNullOrEmpty(www.error))
        {
            if (((DownloadHandlerAssetBundle)www.downloadHandler).isDone)
            {
                AssetBundle bundle = null;
                // Reading assetBundle can throw. The exception is logged and bundle stays null, so
                // no asset is loaded.
                try
                {
                    bundle = ((DownloadHandlerAssetBundle)www.downloadHandler).assetBundle;
                }
                catch (Exception e)
                {
                    Debug.LogWarning($"Error while getting Asset Bundle: The AssetBundle {packAsset.assetName}: {e}");
                }
                if (bundle)
                {
                    AssetBundleRequest assetBundleRequest = bundle.LoadAssetAsync(Core.CheckAssetName(packAsset.assetName));
                    yield return assetBundleRequest;

                    GameObject gObj = (GameObject)assetBundleRequest.asset;

                    // The bundle is registered in AssetBundlesLoader's list of loaded bundles
                    // before the X_Item component is read from the prefab.
                    AssetBundlesLoader.assetBundlesLoader.currentlyLoadedAssetBundles.Add(bundle);
                    gObjItemComponent = gObj.GetComponent<X_Item>();
                }
            }
        }
        else
        {
            Debug.LogWarning("Couldn't load " + assetBundleUri + ": " + www.error);
            hasError = true;
        }

        www.Dispose();

        // On error the last yielded value is null. On success without a bundle it is the
        // component, which is still null.
        if (hasError)
        {
            yield return null;
        }
        else
        {
            yield return gObjItemComponent;
        }
    }

    /// <summary>
    /// Slug and asset name are normalized through Core before they are stored.
    /// </summary>
    public PackItem CreatePackItem(string slug, string assetName, string title)  {
        return new PackItem() { slug = Core.CheckAssetBundleSlug(slug), assetName = Core.CheckAssetName(assetName), title = title };
    }

    /// <summary>
    /// Loads one pack, then lets CheckAndAddItem add it and its loot items to LoadedItems. A null
    /// result adds nothing.
    /// </summary>
    public IEnumerator LoadAllRequiredAsset(PackItem packAsset) {
        var loadAssetRoutine = new ReturnDataCoroutine(game, game.assets.talnovoAssetBundles.GetAssetBundle(packAsset));
        yield return loadAssetRoutine.coroutine;

        X_Item item = loadAssetRoutine.result as X_Item;
        yield return CheckAndAddItem(item);
    }

    // Update the loadedAssets list so that the corresponding GameObjects will be placed in the scene (after clicking play).
    public IEnumerator LoadAllRequiredAssetBundles(List<PackItem> requiredPackAssets) {
        // Packs are de-duplicated by asset name, and a pack whose normalized slug already matches
        // a loaded item queues no load. For example, two packs named x_tree queue at most one
        // load, and the second one is only logged.
        List<string> packNames = new List<string>();
        foreach (PackItem packAsset in requiredPackAssets) {
            bool contains = packNames.Contains(packAsset.assetName);
            if (!contains) {
                packNames.Add(packAsset.assetName);

                X_Item assignedItem = GetLoadedItemBySlug(Core.CheckAssetBundleSlug(packAsset.slug));
                if (assignedItem != null) {
                    continue;
                }

                operations.Add(LoadAllRequiredAsset(packAsset));
            }
            else {
                Debug.Log("Pack already exists: " + packAsset.assetName);
            }
        }

        // All queued loads run in parallel. This waits until they finish or until the syncer's
        // timeout ends the wait.
        yield return StartCoroutine(TalnovoCoroutineSyncer.Instance.DoSimultaneously(operations));
    }

    /// <summary>
    /// Adds an item to LoadedItems, then loads each of its loot items depth first, skipping any
    /// loot item already loaded. Each loot pack's asset name is derived from its slug with
    /// SlugToTitleCase. Recursion stops at null items, items that are not X_Asset, assets without
    /// loot, and empty slugs.
    /// </summary>
    IEnumerator CheckAndAddItem(X_Item item) {
        if (item == null) {
            yield break;
        }

        LoadedItems.Add(item);

        if (item is X_Asset == false) {
            yield break;
        }

        X_Asset asset = item as X_Asset;
        if (asset.allLoot == null) {
            yield break;
        }

        foreach (Loot l in asset.allLoot)
        {
            if (string.IsNullOrEmpty(l.itemSlug)) {
                continue;
            }

            // Any already loaded item with this slug is skipped, whether or not it is an X_Asset.
            X_Item alreadyLoadedAsset = GetLoadedItemBySlug(Core.CheckAssetBundleSlug(l.itemSlug));
            if (alreadyLoadedAsset != null) {
                continue;
            }

            // The loot pack keeps the slug as given, and the asset name is derived from it:
            // red_car becomes Red_Car.
            PackItem packAsset = new PackItem() { slug = l.itemSlug, assetName = SlugToTitleCase(l.itemSlug) };

            ReturnDataCoroutine loadAssetRoutine = new ReturnDataCoroutine(game, game.assets.talnovoAssetBundles.GetAssetBundle(packAsset));
            yield return loadAssetRoutine.coroutine;
            yield return CheckAndAddItem(loadAssetRoutine.result as X_Item);
        }
    }

    /// <summary>
    /// Merges scene packs and then inventory packs into one list, keeping the first pack for each
    /// normalized slug. A scene entry therefore wins over an inventory entry with the same slug,
    /// and duplicates within either array are dropped. Each pack is checked by a linear scan of the
    /// list built so far.
    /// </summary>
    public List<PackItem> DefineRequiredPackItems(PackItem[] sceneAssets, PackItem[] inventoryAssets)
    {
        List<PackItem> requiredPackAssets = new List<PackItem>();

        // Check Scene Item => Add if Item does not exist in Requirement List
        foreach (PackItem packAsset in sceneAssets)
        {
            bool contains = false;
            foreach (PackItem requiredPackAsset in requiredPackAssets)
                if (Core.CheckAssetBundleSlug(requiredPackAsset.slug).Equals(Core.CheckAssetBundleSlug(packAsset.slug)))
                    contains = true;

            if (!contains)
                requiredPackAssets.Add(packAsset);
        }
            

        // Check Inventory Asset => Add if asset does not exist in Requirement List
        foreach (PackItem packAsset in inventoryAssets)
        {
            bool contains = false;
            foreach (PackItem requiredPackAsset in requiredPackAssets)
                if (Core.CheckAssetBundleSlug(requiredPackAsset.slug).Equals(Core.CheckAssetBundleSlug(packAsset.slug)))
                    contains = true;

            if (!contains)
                requiredPackAssets.Add(packAsset);
        }

        return requiredPackAssets;
    }

    public TalnovoAssetBundles UnloadLoadedItems() {
        return this;
    }

    public TalnovoAssetBundles ClearLoadedItems() {
        LoadedItems.Clear();
        return this;
    }

    public void ClearAllLoadedBundles()
    {
        allLoadedBundles.Clear();
    }

    /// <summary>
    /// Uses an exact, case-sensitive string compare, and callers in this class pass slugs through
    /// Core.CheckAssetBundleSlug. A null or empty slug returns null.
    /// </summary>
    public X_Item GetLoadedItemBySlug(string slug) {
        if (string.IsNullOrEmpty(slug)) {
            return null;
        }

        foreach (X_Item item in LoadedItems) {
            if (item.slug == slug) {
                return item;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the entry in allTalnovoAssets whose slug matches exactly. Otherwise it returns a new
    /// pack whose asset name is the title-cased slug, and that pack is not added to
    /// allTalnovoAssets.
    /// </summary>
    public PackItem CreatePackItemFromSlug(string slug)
    {
        foreach(PackItem packItem in allTalnovoAssets)
            if (packItem.slug == slug)
                return packItem;

        PackItem requestNewPackItem = new PackItem
        {
            slug = slug
        };

        requestNewPackItem.assetName = SlugToTitleCase(requestNewPackItem.slug);

        return requestNewPackItem;
    }

    public IEnumerator LoadListOfAssets(List<PackItem> loadAssets, PackItem[] toInventoryAssets)
    {
        loadAllRequiredAssetBundles = game.assets.talnovoAssetBundles.LoadAllRequiredAssetBundles(loadAssets);
        yield return game.StartCoroutine(loadAllRequiredAssetBundles);

        // Each starting power of each loaded X_Asset is looked up in allTalnovoPowers, and powers
        // not listed there are ignored. A power shared by several assets is added several times
        // and de-duplicated below.
        List<PackItem> getPackAssetPowers = new List<PackItem>();
        foreach (X_Item item in game.assets.talnovoAssetBundles.LoadedItems)
        {
            if (item is X_Asset == false)
                continue;

            X_Asset asset = item as X_Asset;
            foreach (string power in asset.startingPowers)
                foreach (PackItem powerPackItem in game.assets.talnovoAssetBundles.allTalnovoPowers)
                    if (powerPackItem.slug == power)
                        getPackAssetPowers.Add(powerPackItem);
        }
        PackItem[] packAssetsPowers = getPackAssetPowers.ToArray();
        // With an empty scene array, DefineRequiredPackItems only removes packs whose slugs
        // repeat.
        List<PackItem> requiredPowers = game.assets.talnovoAssetBundles.DefineRequiredPackItems(new PackItem[] {}, packAssetsPowers);

        loadAllRequiredPowerBundles = game.assets.talnovoAssetBundles.LoadAllRequiredAssetBundles(requiredPowers);
        yield return game.StartCoroutine(loadAllRequiredPowerBundles);

        // Inventory = not on map, but already present in the player's selected items.
        game.gui.GetGuiEditor().editorButtons.inventory.SetupAssetInventory(toInventoryAssets);
    }

    /// <summary>
    /// Uppercases the first character and every character that follows an underscore, and leaves
    /// the rest unchanged: x_blue_tree becomes X_Blue_Tree. Null gives an empty string.
    /// </summary>
    public static string SlugToTitleCase(string slug)
    {
        if (slug == null)
            return string.Empty;

        char[] a = slug.ToCharArray();
        for (int i = 0; i < a.Length; i++)
        {
            if (i == 0 || (i > 0 && a[i - 1] == '_'))
                a[i] = Char.ToUpper(a[i]);
        }

        return new string(a);
    }
}
