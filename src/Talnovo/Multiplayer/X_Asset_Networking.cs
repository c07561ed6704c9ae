/*
 * Binds a Photon network object to a game asset on every client. The master client calls
 * Initialization, which sends a buffered RPC so that clients joining later also replay it. Each
 * client then waits in a coroutine until the scene has loaded, then finds or creates the asset by
 * ID and parents itself under it. It then collects its X_Sync components, hands them the asset,
 * registers with PhotonInstantiate and sets isInit. Victory and failure are also sent as buffered
 * RPCs that set ownerState on every client, while ResetOwnerState puts it back to play on this
 * client only.
 */
using System.Collections;
using UnityEngine;
using Talnovo.Multiplayer;

namespace Talnovo.Multiplayer
{
    public class X_Asset_Networking : Photon.MonoBehaviour
    {
        private Game game;
        private WaitForEndOfFrame waitFrame = new WaitForEndOfFrame();
        /// <summary>
        /// Set true only at the end of WaitForInitialization; until then asset and all sync
        /// properties are still null.
        /// </summary>
        public bool isInit = false;

        public X_Asset asset { get; private set; }
        public int viewID
        {
            get { return photonView.viewID; }
        }
        public bool isMine
        {
            get { return photonView.IsMine; }
        }
        public bool IsPlayer
        {
            // False rather than an exception when no X_Sync_Ownership component was found; also
            // needs the view to have an owner.
            get { return syncOwnership?.isPlayer == true && owner != null; }
        }
        public PhotonPlayer owner
        {
            get { return photonView.Owner; }
        }

        public X_Sync_Transform syncTransform { get; set; }
        public X_Sync_Health syncHealth { get; set; }
        public X_Sync_Ownership syncOwnership { get; set; }
        public X_Sync_Power syncPower { get; set; }
        public X_Sync_Animation syncAnimation { get; set; }
        public X_Sync_Attack syncAttack { get; set; }
        public X_Sync_FirstPerson syncFirstPerson { get; set; }
        public X_Sync_Pickup syncPickup { get; set; }

        /// <summary>
        /// Set to play by initialization and ResetOwnerState, and to victory or failure on every
        /// client by the RPCs below.
        /// </summary>
        [HideInInspector] public GameStates ownerState = GameStates.play;

        public enum GameStates
        {
            play,
            victory,
            failure
        }

        public void Initialization(string slug, int id, Vector3 pos, int cloneFromID)
        {
            // Calls from other clients do nothing. AllBuffered keeps the RPC in the room buffer,
            // so later joiners also build the same asset.
            if(PhotonNetwork.isMasterClient)
            {
                photonView.RPC("RpcInitialization", PhotonTargets.AllBuffered, slug, id, pos, cloneFromID);
            }
        }

        [PunRPC]
        void RpcInitialization(string slug, int assetID, Vector3 pos, int cloneFromID)
        {
            // RPC handlers can't wait, so the work runs as a coroutine.
            StartCoroutine(WaitForInitialization(slug, assetID, pos, cloneFromID));
        }

        IEnumerator WaitForInitialization(string slug, int assetID, Vector3 pos, int cloneFromID)
        {
            game = Game.game;
            // Waits until the scene controller reports loading is over, so the ID lookup below
            // runs against the loaded scene's assets.
            yield return new WaitUntil(() => !game.sceneController.IsLoading());
            
            // If the client isn't initialized once loading ends, this network object destroys
            // itself and nothing below runs.
            if (!PhotonClient.IsInit)
            {
                Destroy(gameObject);
                yield break;
            }
            
            asset = game.assets.GetAssetById(assetID);

            // With no asset under this ID yet, one is made from a template: cloneFromID -1 takes
            // the loaded bundle item by slug, any other value copies the existing asset with that
            // ID.
            if (!asset)
            {
                X_Asset cloneAsset;
                if (cloneFromID == -1)
                {
                    cloneAsset = (X_Asset)game.assets.talnovoAssetBundles.GetLoadedItemBySlug(slug);
                } else
                {
                    cloneAsset = game.assets.GetAssetById(cloneFromID);
                }

                asset = game.assets.AddAsset(cloneAsset, pos, slug, assetID, cloneFromID);
                // Outside the playPlay sub-state, a new asset that isn't equipped is removed again
                // at once; the lines below still link this object to it.
                if (game.gui.guiSubState != GuiSubState.playPlay && !asset.isEquipped)
                {
                    game.assets.RemoveAsset(asset);
                }

                
            }

            asset.networking = this;
            ownerState = GameStates.play;
            // Parenting at local zero keeps this object on the asset; only in play mode is the
            // asset itself moved to pos.
            transform.parent = asset.transform;
            transform.localPosition = Vector3.zero;
            if (game.gui.IsPlayMode)
            {
                asset.transform.position = pos;
            }
            
            // Must run after asset is set, because every X_Sync component receives it in its
            // Initialization.
            InitializeComponents();

            PhotonInstantiate.AddNetworkObject(this);

            isInit = true;
            yield break;
        }

        private void InitializeComponents()
        {
            syncTransform = GetComponent<X_Sync_Transform>();
            syncHealth = GetComponent<X_Sync_Health>();
            syncOwnership = GetComponent<X_Sync_Ownership>();
            syncPower = GetComponent<X_Sync_Power>();
            syncAnimation = GetComponent<X_Sync_Animation>();
            syncAttack = GetComponent<X_Sync_Attack>();
            syncFirstPerson = GetComponent<X_Sync_FirstPerson>();
            syncPickup = GetComponent<X_Sync_Pickup>();

            foreach (var item in GetComponents<X_Sync>())
            {
                item.Initialization(asset);
            }
        }

        public void OnFailure()
        {
            // AllBufferedViaServer sends through the server and buffers the call, so the sender,
            // the other clients and later joiners all set the same ownerState.
            photonView.RPC("RpcSyncFailure", PhotonTargets.AllBufferedViaServer);
        }

        public void OnVictory()
        {
            photonView.RPC("RpcSyncVictory", PhotonTargets.AllBufferedViaServer);
        }

        [PunRPC]
        void RpcSyncFailure()
        {
            ownerState = GameStates.failure;
        }

        [PunRPC]
        void RpcSyncVictory()
        {
            ownerState = GameStates.victory;
        }

        public void ResetOwnerState()
        {
            ownerState = GameStates.play;
        }

        /// <summary>
        /// Any one of these makes networking necessary: a fraction part, being moveable, a
        /// character part, at least one starting power or at least one control.
        /// </summary>
        public static bool AssetNeedsNetworking(X_Asset newAsset)
        {
            return newAsset.FractionAsset != null ||
                newAsset.moveable ||
                newAsset.characterAsset != null ||
                newAsset.startingPowers.Length > 0 ||
                newAsset.assetControls.Count > 0;
        }
    }
}
