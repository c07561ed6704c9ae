/*
 * Tracks whether a networked match is running and picks its winner. When the object is
 * network-instantiated it stores itself in the static instance, clears the static flags and
 * attaches a countdown whose end calls PhotonSceneController.RaiseStartGame. StartGame, EndGame
 * and RestartGame switch the shared running flag. While the flag is set, the master client checks
 * for a winner every frame; once it finds one, it ends the game locally and relays the winner to
 * the other clients. The static methods use the instance, so they need the object to be
 * instantiated first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Photon;
using Talnovo.Multiplayer;
using UnityEngine;

namespace Talnovo.Multiplayer
{
    public class PhotonGame : Photon.MonoBehaviour
    {
        private static PhotonGame instance;
        /// <summary>
        /// Shared by the static game-flow methods. IsGameRunning also requires the GUI to be in its
        /// play state.
        /// </summary>
        private static bool photonGameRunning;

        public static CountdownTimer countdown;
        /// <summary>
        /// Number of distinct fractions among player-controlled assets. The master recomputes it on
        /// each CheckWin pass.
        /// </summary>
        public static int playedFractionsCount;

        /// <summary>
        /// Reused buffer that UpdateAliveFractions rebuilds. CheckWin reads its first entry only
        /// when it holds exactly one fraction.
        /// </summary>
        private List<Fraction> fractionsAlive = new List<Fraction>();
        /// <summary>
        /// Duration in seconds handed to the network countdown on every client.
        /// </summary>
        [SerializeField] private float countdownDuration = 3.9f;

        private Game game;

        public static bool IsGameRunning => photonGameRunning && (Game.game.gui.guiState == GuiState.play);

        [UsedImplicitly]
        private void OnPhotonInstantiate()
        {
            instance = this;
            game = Game.game;

            photonGameRunning = false;
            playedFractionsCount = 0;

            countdown = gameObject.AddComponent<CountdownTimer>();
            // OnDestroy removes this handler again, so the static event does not keep a destroyed
            // instance alive.
            countdown.onCountdownEnd += PhotonSceneController.RaiseStartGame;
        }

        public static void StartGame()
        {
            // Every client puts its player assets back into play state. Only the master then
            // closes the room and pushes the player list and asset ownership.
            instance.ResetGame();

            photonGameRunning = true;

            if (!PhotonNetwork.isMasterClient) return;

            PhotonNetwork.room.IsOpen = false;
            PhotonPlayers.FullPlayerSync();
        }

        public static void EndGame(Fraction winnerFraction)
        {
            // Calls made while no match is running do nothing, so the result screen appears at
            // most once per match.
            if (!photonGameRunning) return;

            var didHumanWin = winnerFraction == instance.game.assets.CurrentPlayerFraction;

            if (didHumanWin)
                instance.game.gui.CallVictory(string.Empty);
            else
                instance.game.gui.CallFailure(string.Empty);

            photonGameRunning = false;
        }

        public static void RestartGame()
        {
            photonGameRunning = false;

            if (!PhotonNetwork.isMasterClient) return;

            PhotonNetwork.room.IsOpen = true;
        }

        private void ResetGame()
        {
            foreach (var info in PhotonPlayers.playerInfos)
            {
                if (info == null || !info.asset || !info.asset.networking) continue;
                info.asset.networking.ownerState = X_Asset_Networking.GameStates.play;
            }
        }

        private void Update()
        {
            if (!PhotonNetwork.isMasterClient || !photonGameRunning) return;

            CheckWin();
        }

        private void CheckWin()
        {
            foreach (var info in PhotonPlayers.playerInfos)
            {
                if (info == null || !info.asset || !info.asset.networking) continue;
                // A player asset that reports victory ends the match immediately, before any
                // fraction counting.
                if (info.asset.networking.ownerState != X_Asset_Networking.GameStates.victory) continue;

                EndGame(info.asset.Fraction);
                PhotonSceneController.RaiseEndGame(info.asset.Fraction);
                return;
            }

            playedFractionsCount = CountPlayedFractions();
            var alive = UpdateAliveFractions();

            // Example: with three played fractions and two still in play, nothing happens; once
            // one is left, that fraction wins. With only one played fraction, the match ends only
            // through a victory state.
            if (playedFractionsCount <= 1 || alive != 1) return;

            EndGame(fractionsAlive[0]);
            PhotonSceneController.RaiseEndGame(fractionsAlive[0]);
        }

        private int CountPlayedFractions()
        {
            return PhotonPlayers.playerInfos
                .Where(p => p.asset?.networking?.IsPlayer == true)
                .Select(playerInfo => playerInfo.asset.Fraction)
                .Distinct().Count();
        }

        private int UpdateAliveFractions()
        {
            fractionsAlive.Clear();
            fractionsAlive.AddRange(PhotonPlayers.playerInfos
                .Where(p => p.asset?.networking?.IsPlayer == true &&
                            p.asset.networking.ownerState == X_Asset_Networking.GameStates.play)
                .Select(playerInfo => playerInfo.asset.Fraction)
                .Distinct());

            return fractionsAlive.Count;
        }

        public static void RaiseStartCountdown()
        {
            // Sends the sender's network time to everyone, including the sender, so all countdowns
            // are measured from the same moment.
            instance.photonView.RPC("RpcStartCountdown", PhotonTargets.All, (float) PhotonNetwork.time);
        }

        [PunRPC, UsedImplicitly]
        private void RpcStartCountdown(float netTime)
        {
            countdown.StartNetworkCountdown(countdownDuration, netTime);
        }

        [UsedImplicitly]
        private void OnPhotonPlayerDisconnected(PhotonPlayer player)
        {
            // If the master is left alone in the room during a countdown, the countdown is
            // cancelled.
            if (PhotonNetwork.isMasterClient && PhotonNetwork.room.PlayerCount == 1 && countdown.isActive)
                countdown.CancelCountdown();
        }

        /// <summary>
        /// Static state outlives the object, so it is cleared here for the next instantiation.
        /// </summary>
        private void OnDestroy()
        {
            instance = null;
            countdown.onCountdownEnd -= PhotonSceneController.RaiseStartGame;
            photonGameRunning = false;
            playedFractionsCount = 0;
        }
    }
}
