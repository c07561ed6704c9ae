/*
 * Manages the Photon connection for the game: on start it connects, and once the master server is
 * reached it joins a SQL-typed lobby held in a static field. Coroutines let callers wait for the
 * lobby and then either create a room with matchmaking properties or join a named one, finishing
 * only when the room and PhotonClient are both ready. Photon callbacks send failures and
 * disconnects back to the main menu, spawn the master-client scene object on join, clear network
 * objects and refresh the room list on leave, and republish room properties when this client
 * becomes master. Offline mode skips connecting and uses a local room.
 */
using System.Collections;
using ExitGames.Client.Photon;
using JetBrains.Annotations;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;
namespace Talnovo.Multiplayer
{
    public class PhotonConnect: MonoBehaviour
    {
        int playableAssetCount;

        /// <summary>
        /// Assigned in Awake, so static methods that use it before any instance has woken see null.
        /// The SQL lobby type is what allows the "C0 = 0" filter used by matchmaking.
        /// </summary>
        public static TypedLobby talnovoLobby;

        void Awake() {
            talnovoLobby = new TypedLobby("TalnovoLobby", LobbyType.SqlLobby);
        }

        void Start() {
            StartCoroutine(Connect());
        }

        public static IEnumerator Connect() {
            // Returns at once in offline mode or when a connection already exists.
            if (PhotonNetwork.offlineMode || (PhotonNetwork.connected && !PhotonNetwork.offlineMode)) yield break;
            // The argument is the game version handed to Photon; joining the lobby happens later
            // in OnConnectedToMaster.
            PhotonNetwork.ConnectUsingSettings("1.10.3");
            // Finishes only after OnConnectedToMaster has joined the lobby; if connecting fails,
            // this wait never ends unless the coroutine is stopped.
            yield return new WaitUntil(() => PhotonNetwork.insideLobby);
            yield return new WaitForEndOfFrame();
        }

        [UsedImplicitly]
        void OnConnectedToMaster() {
            // Joining the typed lobby here is what releases the lobby waits in Connect and
            // JoinRoom.
            if (!PhotonNetwork.offlineMode) PhotonNetwork.JoinLobby(talnovoLobby);
        }

        public static void StartOfflineMode() {
            if (PhotonNetwork.offlineMode) return;
            // Disconnects before setting the flag, since PUN refuses to enter offline mode while
            // connected.
            PhotonNetwork.Disconnect();
            PhotonNetwork.offlineMode = true;
        }
        
        public static void Disconnect() {
            // Calls Disconnect only when offline mode is on or a connection exists.
            if (!PhotonNetwork.offlineMode && !PhotonNetwork.connected) return;
            PhotonNetwork.Disconnect();
        }

        [UsedImplicitly]
        void OnFailedToConnectToPhoton() {
            Game.game.GetCreatorUI().GetGameDetailsOverlay().ResetGameDetailsOverlay();
        }
        
        [UsedImplicitly]
        void OnDisconnectedFromPhoton() {
            Game.game.gui.GoBackToMainMenu();
        }
        
        /// <summary>
        /// Picks one of three paths: offline with no room creates a local room named "Room" without
        /// waiting; an empty selected name creates a new room; otherwise the selected room is
        /// joined, e.g. currentRoomName "abc" online leads to JoinRoom("abc").
        /// </summary>
        public static IEnumerator JoinOrCreateRoom(int playableAssetCount) {
            string roomName = PhotonMatchmaking.currentRoomName;
            if (PhotonNetwork.offlineMode && !PhotonNetwork.inRoom) {
                PhotonNetwork.CreateRoom("Room");
            } else if (string.IsNullOrEmpty(roomName)) {
                yield return CreateRoom(playableAssetCount);
            } else {
                yield return JoinRoom(roomName);
            }
        }
    
        static IEnumerator CreateRoom(int playableAssetCount) {
            string[] roomPropsInLobby = PhotonMatchmaking.CreateCustomPropertiesInLobby();
            Hashtable customRoomProperties = PhotonMatchmaking.CreateRoomCustomProperties();
            // The byte cast wraps counts above 255, e.g. 256 gives 0. Listing the lobby keys lets
            // the room list and the SQL filter read them.
            RoomOptions roomOpts = new RoomOptions{ MaxPlayers = (byte)playableAssetCount, CustomRoomProperties = customRoomProperties, CustomRoomPropertiesForLobby = roomPropsInLobby };
            // A null name lets the server generate a unique room name.
            PhotonNetwork.CreateRoom(null, roomOpts, talnovoLobby);

            // Since Photon doesn't always call OnCreatedRoom, we need to wait until we are in the room and our client is initialized
            yield return WaitForRoomSetup();
        }

        static IEnumerator JoinRoom(string roomName) {
            // Waiting for the lobby first means this can be called before Connect has finished.
            yield return new WaitUntil(() => PhotonNetwork.insideLobby);
            PhotonNetwork.JoinRoom(roomName);
            yield return WaitForRoomSetup();
        }
    
        static IEnumerator WaitForRoomSetup() {
            yield return new WaitUntil(() => PhotonNetwork.inRoom && PhotonClient.IsInit);
        }
    
        [UsedImplicitly]
        void OnPhotonJoinRoomFailed() {
            // Stops only coroutines started on this component, such as Connect from Start; waits
            // started elsewhere continue.
            StopAllCoroutines();
            Game.game.gui.GoBackToMainMenu();
        }

        [UsedImplicitly]
        void OnPhotonCreateRoomFailed() {
            StopAllCoroutines();
            Game.game.gui.GoBackToMainMenu();
        }

        [UsedImplicitly]
        void OnJoinedRoom() {
            // An online join with no game selected (id 0) returns to the menu instead of spawning
            // anything.
            if (!PhotonNetwork.offlineMode && Game.game.currentGameId == 0) {
                Game.game.gui.GoBackToMainMenu();
                return;
            }
            
            if (PhotonNetwork.isMasterClient) {
                // Only the master spawns the shared scene object, so exactly one copy exists per
                // room.
                PhotonNetwork.InstantiateSceneObject("Photon/PhotonMasterClient", Vector3.zero, Quaternion.identity, 0, null);
            }
        }

        [UsedImplicitly]
        void OnLeftRoom() {
            // Network objects are destroyed before the client instance, then the local room cache
            // is rebuilt and a filtered list is requested; RequestRooms does nothing outside the
            // lobby.
            PhotonInstantiate.DestroyNetObjects();
            PhotonClient.DestroyInstance();
            PhotonMatchmaking.FetchRooms();
            PhotonMatchmaking.RequestRooms();
        }

        [UsedImplicitly]
        void OnMasterClientSwitched(PhotonPlayer newMasterClient) {
            // Only the new master republishes, so host_name becomes the new host's nickname.
            if (PhotonNetwork.player == newMasterClient && PhotonNetwork.inRoom) {
                Hashtable roomProps = PhotonMatchmaking.CreateRoomCustomProperties();
                PhotonNetwork.room.SetCustomProperties(roomProps);
            }
        }

        public static string GetConnectionInfoText() {
            string text = $"Connected: {PhotonNetwork.connected}, Offline: {PhotonNetwork.offlineMode}, In Room: {PhotonNetwork.inRoom}" +
                          $"{System.Environment.NewLine}Ping: {PhotonNetwork.GetPing()}, Master: {PhotonNetwork.isMasterClient}, GameRunning: {PhotonGame.IsGameRunning}";
            return text;
        }
    }
}
