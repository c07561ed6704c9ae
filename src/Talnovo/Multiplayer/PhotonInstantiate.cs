/*
 * Spreads asset creation across clients and keeps a static list of networked asset objects.
 * AddAsset sends an RPC to the other clients. Each receiver waits until its scene has loaded, then
 * resolves the asset from a loaded bundle by slug, or from an existing asset by id, and adds it
 * locally. InstantiateNetworkObject creates a room-owned networking object for a local asset and
 * initialises it with the same slug, id, position and clone source. The list exists only between
 * network instantiation and destroy, so AddNetworkObject needs it to be created first.
 */
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using Photon;
using UnityEngine;

namespace Talnovo.Multiplayer
{
    public class PhotonInstantiate : Photon.MonoBehaviour
    {
        private static PhotonInstantiate instance;
        public static List<X_Asset_Networking> allNetObjects { get; private set; }
        /// <summary>
        /// False when the list is null as well as when it is empty.
        /// </summary>
        public static bool HasNetworkObjects => allNetObjects?.Count > 0;

        private Game game;

        private void Awake()
        {
            instance = this;
        }

        [UsedImplicitly]
        private void OnPhotonInstantiate()
        {
            allNetObjects = new List<X_Asset_Networking>();
            game = Game.game;
        }

        public static void AddAsset(string slug, Vector3 position, int id, int cloneFromID)
        {
            // The sender is excluded; the RPC only reaches the other clients.
            instance.photonView.RPC("RpcAddAsset", PhotonTargets.Others, slug, position, id, cloneFromID);
        }

        [PunRPC, UsedImplicitly]
        private void RpcAddAsset(string slug, Vector3 position, int id, int cloneFromID)
        {
            StartCoroutine(AddAssetAfterAssetsLoadedRoutine(position, slug, id, cloneFromID));
        }

        private IEnumerator AddAssetAfterAssetsLoadedRoutine(Vector3 position, string slug, int id, int cloneFromID)
        {
            // The RPC can arrive while the scene is still loading, so lookups wait until loading
            // has finished.
            yield return new WaitUntil(() => !game.sceneController.IsLoading());

            X_Asset item;
            // A cloneFromID of -1 means a fresh asset taken from the bundles. Any other value
            // copies the existing asset with that id.
            if (cloneFromID == -1)
                item = (X_Asset) game.assets.talnovoAssetBundles.GetLoadedItemBySlug(slug);
            else
                item = game.assets.GetAssetById(cloneFromID);

            game.assets.AddAsset(item, position, slug, id, cloneFromID);
        }


        public static void InstantiateNetworkObject(X_Asset asset, int id, Vector3 position, int cloneFromID)
        {
            // Created as a scene object, so the room owns it rather than the calling player. It
            // spawns at this object's transform, and the real position goes through Initialization
            // instead.
            asset.networking = PhotonNetwork
                .InstantiateSceneObject("Photon/Networking", instance.transform.position, instance.transform.rotation, 0, null)
                .GetComponent<X_Asset_Networking>();

            asset.networking.Initialization(asset.slug, id, position, cloneFromID);
        }

        public static void AddNetworkObject(X_Asset_Networking net)
        {
            allNetObjects.Add(net);
        }

        public static void DestroyNetObjects()
        {
            if (allNetObjects == null) return;

            foreach (var net in allNetObjects)
            {
                // Skips entries whose game object has already been destroyed.
                if (net?.gameObject)
                    Destroy(net.gameObject);
            }

            allNetObjects.Clear();
        }

        private void OnDestroy()
        {
            instance = null;
            allNetObjects = null;
        }
    }
}
