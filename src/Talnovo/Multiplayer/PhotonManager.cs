/*
 * Applies Photon send settings on load and, after the lobby is joined, sets the local Photon
 * nickname from the signed-in user. SetOwnPlayerName relies on the static instance, so an instance
 * must have run Awake first.
 */
using System.Collections;
using UnityEngine;

namespace Talnovo.Multiplayer
{
    public class PhotonManager : MonoBehaviour
    {
        static PhotonManager instance;

        [Tooltip("Sets how many state updates Photon does per second.")]
        [SerializeField] int sendRate = 10;

        void Awake() {
            instance = this;
            PhotonNetwork.sendRate = sendRate;
            PhotonNetwork.sendRateOnSerialize = sendRate;
            // With this off, objects of a player who leaves stay in the room.
            PhotonNetwork.autoCleanUpPlayerObjects = false;
        }

        void OnJoinedLobby() {
            SetOwnPlayerName();
        }

        public static void SetOwnPlayerName() {
            instance.StartCoroutine(WaitForSetNameRoutine());
        }

        static IEnumerator WaitForSetNameRoutine() {
            // Waits until the user is loaded and the client is in the lobby; an empty nickname
            // falls back to "Player".
            yield return new WaitUntil(() => Game.game?.talnovoUserWrapper?.user != null && PhotonNetwork.insideLobby);
            string talnovoNickName = Game.game.talnovoUserWrapper.user.nickname;
            PhotonNetwork.player.NickName = !string.IsNullOrEmpty(talnovoNickName) ? talnovoNickName : "Player";
        }
    }
}
