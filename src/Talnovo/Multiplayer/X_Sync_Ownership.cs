/*
 * Controls which Photon player owns an asset and relays mount and dismount over RPC. A client asks
 * the master client for an asset, and the master assigns it through PhotonPlayers only if it is
 * untaken. TransferOwnership hands the view to a player and tells all clients to flag the asset as
 * a player asset. Each client waits until the asset and the local player exist, but only the new
 * owner's client goes on to switch its controls and refresh character select.
 * TransferOwnershipToScene gives the view back to the scene and resets the character everywhere.
 */
using System.Collections;
using System.Linq;
using JetBrains.Annotations;
using Talnovo.Multiplayer;
using UnityEngine;


namespace Talnovo.Multiplayer {
    public class X_Sync_Ownership : X_Sync {
        public bool isPlayer { get; set; }

        public void ClientRequestOwnership() {
            // Passes the local player along so the master client knows whom to assign.
            photonView.RPC("RpcRequestPlayerAsset", PhotonTargets.MasterClient, PhotonNetwork.player);
        }

        [PunRPC, UsedImplicitly]
        void RpcRequestPlayerAsset(PhotonPlayer requester) {
            if ( !PhotonPlayers.AssetIsTaken(asset) ) {
                PhotonPlayers.ChangeAssetOfPlayer(requester, asset.id);
            }
        }
        
        public void TransferOwnership( PhotonPlayer player ) {
            if ( !PhotonNetwork.connected ) return;
            isPlayer = true;
            photonView.TransferOwnership( player );
            photonView.RPC( "RpcSetPlayerAsset", PhotonTargets.All, player );
        }
        
        public void TransferOwnershipToScene() {
            // Runs only on the master client, and only while connected or offline; && binds
            // tighter than ||.
            if ( !PhotonNetwork.isMasterClient || !PhotonNetwork.connected && !PhotonNetwork.offlineMode ) return; 
            isPlayer = false;
            photonView.TransferOwnership( 0 ); // masterclient
            photonView.RPC( "RpcResetAsset", PhotonTargets.All );
        }

        /// <summary>
        /// Send to all.
        /// </summary>
        [PunRPC, UsedImplicitly]
        void RpcSetPlayerAsset(PhotonPlayer player) {
            if ( !gameObject.activeInHierarchy ) return;
            // Deferred because the asset or the local Photon player may not exist yet; Unity won't
            // start a coroutine on an inactive object, hence the check above.
            StartCoroutine( WaitForSetPlayerAssetRoutine(player) );
        }
        
        /// <summary>
        /// Send to all.
        /// </summary>
        [PunRPC, UsedImplicitly]
        void RpcResetAsset() {
            if ( asset == null ) return;
            isPlayer = false;
            asset.characterAsset?.Reset();
        }
        
        private IEnumerator WaitForSetPlayerAssetRoutine(PhotonPlayer player) {
            if ( player == null ) yield break;
            yield return new WaitUntil( () => asset && PhotonNetwork.player != null );
            SetPlayerAsset(player);
        }

        public void SetPlayerAsset( PhotonPlayer player ) {
            asset.characterAsset?.Reset();
            isPlayer = true;
            // Every client resets the character and flags it as a player, but only the newly
            // assigned player's client goes past this line.
            if (PhotonNetwork.player.ID != player.ID) return;
            
            // switch controlles
            if ( game.gui.guiState == GuiState.play ) {
                // During play the current asset is swapped for this one; outside play it is simply
                // set.
                game.assets.ChangeCurrentPlayerAsset(game.assets.currentPlayerAsset, asset.FractionAsset, false);
            } else {
                game.assets.SetPlayerAsset(asset.FractionAsset);
            }
            
            // Gui 
            if ( game.gui.guiSubState == GuiSubState.playSelect || game.gui.guiSubState == GuiSubState.editorSelect ) {
                game.gui.characterSelect.UpdateSelectFields();
            }
        }
        
        // MULTIPLAYER/RPC MOUNT //////////////////////////////////////////////
        public void Mount( int mountAssetId ) {
            // The master broadcasts the mount directly, while other clients must ask the master,
            // which checks the request first.
            if ( PhotonNetwork.isMasterClient ) {
                photonView.RPC( "RpcMount", PhotonTargets.AllViaServer, mountAssetId );
            } else {
                photonView.RPC( "RpcRequestMount", PhotonTargets.MasterClient, mountAssetId );
            }
        }
        
        /// <summary>
        /// sent only to MasterClient.
        /// </summary>
        [PunRPC, UsedImplicitly]
        void RpcRequestMount(int mountAssetId) {
            var mountAsset = game.assets.GetFractionAssetById( mountAssetId );
            // Grants the mount only if neither asset already has something mounted on it, this
            // asset has no Mount player action, and the mount is alive and not playable.
            if ( asset.characterAsset && !mountAsset.mountedAssetOnMe && !asset.mountedAssetOnMe && !asset.HasPlayerAction(PlayerAction.ActionType.Mount) && !mountAsset.isDead && !mountAsset.isPlayable) {
               photonView.RPC( "RpcMount", PhotonTargets.All, mountAssetId );
            }
        }
        /// <summary>
        /// sent to all.
        /// </summary>
        [PunRPC, UsedImplicitly]
        private void RpcMount(int mountAssetId) {
            var mountAsset = game.assets.GetFractionAssetById( mountAssetId );
            asset.characterAsset.Mount( mountAsset );
        }

        
        // MULTIPLAYER/RPC DISMOUNT //////////////////////////////////////////////
        public void Dismount() {
            // Sent to others only, so the calling client does not receive this RPC itself.
            photonView.RPC("RpcDismount", PhotonTargets.Others);
        }

        [PunRPC, UsedImplicitly]
        private void RpcDismount() {
            asset.characterAsset.DismountMe();
        }

        protected override bool IsNeededOnAsset() {
            // Added to every asset that has a FractionAsset, via Unity's implicit object-to-bool
            // check.
            return asset.FractionAsset;
        }
    }
}
