/*
 * Relays game-flow transitions to every client through RPCs. Only the master can start a game. The
 * start is sent via the server to all clients, and each one waits for its scene to load before
 * switching the GUI to its play substate. A restart resets the caller's scene and tells the other
 * clients to restore the newest snapshot, return to selection and reset as well. An end passes the
 * winner to PhotonGame.EndGame on the other clients.
 */
using System.Collections;
using JetBrains.Annotations;
using Photon;
using Talnovo.Multiplayer;
using UnityEngine;

namespace Talnovo.Multiplayer
{
    public class PhotonSceneController : Photon.MonoBehaviour
    {
        private static PhotonSceneController instance;
        private Game game;

        [UsedImplicitly]
        private void OnPhotonInstantiate()
        {
            instance = this;
            game = Game.game;
        }

        public static void RaiseStartGame()
        {
            if (!PhotonNetwork.isMasterClient) return;

            // AllViaServer routes the RPC to the master as well, through the same server path as
            // the other clients.
            instance.photonView.RPC("RpcStartGame", PhotonTargets.AllViaServer);
        }

        [PunRPC, UsedImplicitly]
        private void RpcStartGame()
        {
            StartCoroutine(WaitForStartGameRoutine());
        }

        private IEnumerator WaitForStartGameRoutine()
        {
            yield return new WaitUntil(()=> !game.sceneController.IsLoading());

            // The editor and normal play each have their own play substate.
            var newGuiSubstate = game.gui.IsEditorMode ? GuiSubState.editorPlay : GuiSubState.playPlay;

            game.gui.ChangeSubState(newGuiSubstate, false);
            game.gui.characterSelect.Hide();
        }

        public static void RaiseRestartGame()
        {
            instance.photonView.RPC("RpcRestartGame", PhotonTargets.Others);
            ResetScene();
            PhotonGame.RestartGame();
        }

        [PunRPC, UsedImplicitly]
        private void RpcRestartGame()
        {
            // Receivers restore the newest snapshot before switching back to the selection
            // substate.
            RestoreSnapshot();
            var newGuiSubstate = game.gui.IsEditorMode ? GuiSubState.editorSelect : GuiSubState.playSelect;
            game.gui.ChangeSubState(newGuiSubstate, false);
            ResetScene();
            PhotonGame.RestartGame();
        }

        public static void ResetScene()
        {
            PhotonPlayers.ClientReassignAsset();

            // Every client reassigns its asset, but only the master that owns this view reopens
            // the room and resets owner states.
            if (!PhotonNetwork.isMasterClient || !instance.photonView.IsMine) return;

            PhotonNetwork.room.IsOpen = true;
            instance.ResetAllPlayers();
        }

        private void ResetAllPlayers()
        {
            foreach (var plInfo in PhotonPlayers.playerInfos)
            {
                if (plInfo == null) continue;
                if (plInfo.asset == null) continue;
                if (plInfo.asset.networking == null) continue;

                plInfo.asset.networking.ResetOwnerState();
            }
        }

        private void RestoreSnapshot()
        {
            var snapshots = game.saveGameController.GetSnapshots();

            // Example: three snapshots give index 2. With none, the clamp yields 0, but the count
            // check below prevents indexing.
            var index = Mathf.Clamp(snapshots.Count - 1, 0, snapshots.Count - 1);
            SaveGame save = null;

            if (snapshots.Count > 0)
                save = snapshots[index];

            if (save == null) return;

            game.saveGameController.SetSnapshot(save);
            game.sceneController.RestoreSnapshot(save);
        }

        public static void RaiseEndGame(Fraction winnerFraction)
        {
            // Sent to others only; the master has already called EndGame locally from CheckWin.
            instance.photonView.RPC("RpcEndGame", PhotonTargets.Others, winnerFraction);
        }

        [PunRPC, UsedImplicitly]
        private void RpcEndGame(Fraction winnerFraction)
        {
            PhotonGame.EndGame(winnerFraction);
        }

        private void OnDestroy()
        {
            instance = null;
        }
    }
}
