/*
 * Keeps the shared list that maps each Photon player to the playable asset they control. The
 * client that owns this view adds its own entry once the scene and its player asset are ready. For
 * each player who joins, the master picks the first untaken playable asset, transfers network
 * ownership of it to that player and broadcasts the whole list. Other clients rebuild the list in
 * RpcSyncPlayers. isMasterSetup becomes true after the first assignment or received sync, and
 * joining players are not handled before that. Disconnects, asset changes and master switches move
 * ownership back to the scene or to the new holder, then resync the list.
 */
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using Photon;
using Talnovo.Multiplayer;
using UnityEngine;

namespace Talnovo.Multiplayer
{
    public class PhotonPlayers : Photon.MonoBehaviour
    {
        private static PhotonPlayers instance;
        public static List<PlayerInfo> playerInfos;
        /// <summary>
        /// Null while no instance exists, and also when no entry matches the local player's ID.
        /// </summary>
        [CanBeNull] public static PlayerInfo myPlayerInfo => instance == null ? null : instance.GetMyPlayerInfo();
        /// <summary>
        /// Set after an asset assignment or a received sync. PlayerConnectedRoutine waits on it so
        /// that joiners are placed only after the master's own entry exists.
        /// </summary>
        public static bool isMasterSetup;

        private Game game;

        /// <summary>
        /// Cached yield instruction, reused each frame while waiting for an asset to load.
        /// </summary>
        private WaitForEndOfFrame waitFrame = new WaitForEndOfFrame();

        private void Awake()
        {
            instance = this;
        }

        [UsedImplicitly]
        private void OnPhotonInstantiate()
        {
            playerInfos = new List<PlayerInfo>();
            game = Game.game;

            // Only the client that owns this view adds its entry here; the others receive the list
            // through RpcSyncPlayers.
            if (!photonView.IsMine) return;

            StartCoroutine(WaitForSceneLoadRoutine());
        }

        private IEnumerator WaitForSceneLoadRoutine()
        {
            game = game ?? Game.game;
            playerInfos = playerInfos ?? new List<PlayerInfo>();

            // The condition is false while game or sceneController is null, because the negated
            // null comparison yields null rather than true.
            yield return new WaitUntil(() => !game?.sceneController?.IsLoading() == true && game.assets.currentPlayerAsset != null);

            var assetID = game.assets.currentPlayerAsset.id;

            var masterPlayerInfo = new PlayerInfo
            {
                photonPlayer = PhotonNetwork.player,
                assetID = assetID
            };

            playerInfos.Add(masterPlayerInfo);

            // In editor mode with no playable assets, the entry is added but no asset is assigned
            // to it.
            if (game.gui.guiState != GuiState.editor || game.assets.playableAssets.Count > 0)
                StartCoroutine(AssignPlayerToAssetRoutine(masterPlayerInfo, assetID));
        }

        private void OnPhotonPlayerConnected(PhotonPlayer player)
        {
            if (!PhotonNetwork.isMasterClient) return;

            StartCoroutine(PlayerConnectedRoutine(player));
        }

        private IEnumerator PlayerConnectedRoutine(PhotonPlayer player)
        {
            yield return new WaitUntil(() => isMasterSetup);

            // Throws when every playable asset is already taken.
            var freeAssetId = GetFreePlayableAssetId();
            var plInfo = new PlayerInfo
            {
                photonPlayer = player,
                assetID = freeAssetId
            };

            playerInfos.Add(plInfo);

            StartCoroutine(AssignPlayerToAssetRoutine(plInfo, freeAssetId));
        }

        public static void ChangeAssetOfPlayer(PhotonPlayer player, int newAssetID)
        {
            foreach (var pl in playerInfos)
            {
                // Players are matched by Photon ID. The old asset is handed back to the scene
                // before the new one is assigned.
                if (player.ID != pl.photonPlayer.ID) continue;

                pl.asset.networking.syncOwnership.TransferOwnershipToScene();

                pl.assetID = newAssetID;
                instance.StartCoroutine(instance.AssignPlayerToAssetRoutine(pl, newAssetID));
                return;
            }
        }

        private IEnumerator AssignPlayerToAssetRoutine(PlayerInfo player, int assetID)
        { 
            if (player == null) yield break;

            var playAsset = game.assets.GetPlayableAssetById(assetID);

            // Polls at each end of frame until the asset exists, then until its networking
            // component reports that it is initialised.
            while (!playAsset) //asset might not be loaded yet, wait for it
            {
                yield return waitFrame;
                playAsset = game.assets.GetPlayableAssetById(assetID);
            }

            yield return new WaitUntil(()=> playAsset.networking?.isInit == true);

            player.asset = playAsset;
            playAsset.networking.syncOwnership.TransferOwnership(player.photonPlayer);

            SyncPlayers();
            isMasterSetup = true;
        }

        private int GetFreePlayableAssetId()
        {
            // With no playable assets, falls back to the current player asset. Example: an empty
            // playable list and a current asset with id 5 return 5.
            if (game.assets.playableAssets.Count == 0 && game.assets.currentPlayerAsset)
                return game.assets.currentPlayerAsset.id;

            foreach (var playAsset in game.assets.playableAssets)
            {
                if (!AssetIsTaken(playAsset))
                    return playAsset.id;
            }

            throw new System.NullReferenceException("There is no free fraction asset. The max players in the photon room must not be higher than the number of playable assets.");
        }

        public static bool AssetIsTaken(X_Asset asset)
        {
            // In offline mode every asset counts as free.
            if (PhotonNetwork.offlineMode) return false;

            foreach (var p in playerInfos)
            {
                // Compares assetID rather than asset, so an entry still waiting for its asset to
                // load already holds its asset.
                if (p.assetID == asset.id) return true;
            }

            return false;
        }

        public static void AssignAssetToMasterEditor(X_FractionAsset playerAsset)
        {
            // The previous asset goes back to scene ownership before the new one is taken.
            instance.game.assets.currentPlayerAsset?.networking.syncOwnership.TransferOwnershipToScene();
            instance.game.assets.currentPlayerAsset = playerAsset;
            instance.StartCoroutine(instance.AssignPlayerToAssetRoutine(myPlayerInfo, playerAsset.id));
        }

        public static IEnumerator FirstAssetPlayableEditorRoutine(X_FractionAsset fractionAsset)
        {
            yield return new WaitUntil(()=> fractionAsset.networking && fractionAsset.networking.isInit);
            instance.game.assets.SetPlayable(fractionAsset, true);
            fractionAsset.networking.syncOwnership.TransferOwnership(PhotonNetwork.player);
        }

        [UsedImplicitly]
        private void OnPhotonPlayerDisconnected(PhotonPlayer player)
        {
            if (!PhotonNetwork.isMasterClient) return;

            RemovePlayer(player);
        }

        [UsedImplicitly]
        private void OnMasterClientSwitched(PhotonPlayer newMasterClient)
        {
            // A client that becomes master before finishing setup runs the registration itself.
            // Otherwise it refreshes the menus and resyncs.
            if (!isMasterSetup && PhotonNetwork.player == newMasterClient)
            {
                StartCoroutine(WaitForSceneLoadRoutine());
                return;
            }

            game.gui.characterSelect.UpdateMenu();
            game.gui.characterSelect.UpdateSelectFields();
            FullPlayerSync();
        }

        private void RemovePlayer(PhotonPlayer pl)
        {
            foreach (var p in playerInfos)
            {
                // Matches the leaving player, or the first entry with no Photon player. The loop
                // returns right after Remove, so the enumeration is not continued on a modified
                // list.
                if (p.photonPlayer != null && p.photonPlayer != pl) continue;

                playerInfos.Remove(p);
                p.asset?.networking.syncOwnership.TransferOwnershipToScene();
                FullPlayerSync();
                return;
            }
        }

        public static void FullPlayerSync()
        {
            instance.SyncPlayers();
            ResetAssetOwnershipForAllPlayers();
        }

        private void SyncPlayers()
        {
            // Only the master online sends the list. In a one-player room the menus still refresh,
            // but no RPC is sent.
            if (PhotonNetwork.offlineMode || !PhotonNetwork.isMasterClient) return;

            game.gui.characterSelect.UpdateSelectFields();
            game.gui.characterSelect.UpdateMenu();
            if (PhotonNetwork.room.PlayerCount == 1) return;

            // The first flag makes receivers clear their list before the first entry. Example:
            // entries A and B send (A, true), then (B, false), rebuilding the list in the master's
            // order.
            var first = true;
            foreach (var playerInfo in playerInfos)
            {
                photonView.RPC("RpcSyncPlayers", PhotonTargets.Others, playerInfo.photonPlayer, playerInfo.assetID, first);
                first = false;
            }
        }

        [PunRPC, UsedImplicitly]
        private void RpcSyncPlayers(PhotonPlayer player, int assetId, bool first)
        {
            game = game ?? Game.game;
            playerInfos = playerInfos ?? new List<PlayerInfo>();

            if (first)
                playerInfos.Clear();

            var plInf = new PlayerInfo
            {
                photonPlayer = player,
                assetID = assetId,
                asset = game.assets.GetPlayableAssetById(assetId)
            };

            playerInfos.Add(plInf);

            game.gui.characterSelect.UpdateSelectFields();
            game.gui.characterSelect.UpdateMenu();

            isMasterSetup = true;
        }

        private PlayerInfo GetMyPlayerInfo()
        {
            foreach (var p in playerInfos)
            {
                if (p.photonPlayer.ID == PhotonNetwork.player.ID)
                    return p;
            }

            return null;
        }

        public static void ClientReassignAsset()
        {
            if (PhotonNetwork.offlineMode) return;
            // Requires the local player to have an entry in playerInfos when online.
            instance.game.assets.SetPlayerAsset(myPlayerInfo.asset);
        }

        private static void ResetAssetOwnershipForAllPlayers()
        {
            if (!PhotonNetwork.isMasterClient) return;

            foreach (var plInfo in playerInfos)
            {
                // Entries without an asset or without networking are skipped.
                if (!(bool)plInfo?.asset?.networking) continue;
                plInfo.asset.networking.syncOwnership.TransferOwnership(plInfo.photonPlayer);
            }
        }

        public static void KickPlayer(PhotonPlayer player)
        {
            // Sent only to the given player, whose client then disconnects itself.
            instance.photonView.RPC("RpcKickPlayer", player);
        }

        [PunRPC, UsedImplicitly]
        private void RpcKickPlayer()
        {
            PhotonConnect.Disconnect();
        }

        private void OnDestroy()
        {
            instance = null;
            isMasterSetup = false;
            playerInfos = null;
        }
    }
}
