/*
 * Enforces one live instance for each of three scene-persistent singletons by destroying extra
 * instances found in loaded scenes. Each type is handled the same way and independently of the
 * others: only when its static instance is set are the game objects of every other instance
 * destroyed.
 */
using UnityEngine;

public class PersistenDataHandler
{
    /// <summary>
    /// Removes duplicate persistent managers left over from repeated scene loads,
    /// keeping only the registered instance of each.
    /// </summary>
    public static void CleanUpPersistentData()
    {
        // With no registered user instance, nothing of this type is destroyed, so a later
        // Initialization call can still register one.
        if (CurrentUser.currentUser != null)
        {
            CurrentUser[] currentUserObjects = (CurrentUser[])Object.FindObjectsOfType(typeof(CurrentUser));
            foreach (CurrentUser currentUserObject in currentUserObjects)
            {
                if (currentUserObject != CurrentUser.currentUser)
                {
                    // The whole game object is destroyed, not just the component, so anything else
                    // on it goes too. Unity performs Destroy at the end of the frame, not
                    // immediately.
                    Object.Destroy(currentUserObject.gameObject);
                }
            }
        }

        if (AssetBundlesLoader.assetBundlesLoader != null)
        {
            AssetBundlesLoader[] assetBundleLoaderObjects = (AssetBundlesLoader[])Object.FindObjectsOfType(typeof(AssetBundlesLoader));
            foreach (AssetBundlesLoader assetBundleLoaderObject in assetBundleLoaderObjects)
            {
                if (assetBundleLoaderObject != AssetBundlesLoader.assetBundlesLoader)
                {
                    Object.Destroy(assetBundleLoaderObject.gameObject);
                }
            }
        }

        // The same rule applies to scene data: the registered instance keeps its game object.
        if (PersistentSceneData.persistentSceneData != null)
        {
            PersistentSceneData[] persistentSceneDatum = (PersistentSceneData[])Object.FindObjectsOfType(typeof(PersistentSceneData));
            foreach (PersistentSceneData persistentSceneData in persistentSceneDatum)
            {
                if (persistentSceneData != PersistentSceneData.persistentSceneData)
                {
                    Object.Destroy(persistentSceneData.gameObject);
                }
            }
        }
    }
}
