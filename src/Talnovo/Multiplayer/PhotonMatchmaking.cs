/*
 * Keeps a static cache of lobby rooms as TalnovoRoom values. Joining the lobby requests a
 * SQL-filtered list, and each list update, unless a game is running, rebuilds the cache and raises
 * OnFetchedRooms. Query helpers filter by game and put joinable rooms first. It also defines the
 * lobby-visible keys and the property table used to create rooms, which the cache reads back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using JetBrains.Annotations;
using UnityEngine;
namespace Talnovo.Multiplayer
{
    public class PhotonMatchmaking : MonoBehaviour
    {
        static PhotonMatchmaking instance;

        static readonly List<TalnovoRoom> rooms = new List<TalnovoRoom>();

        public static string currentRoomName;

        public static event Action OnFetchedRooms;

        /// <summary>
        /// True when the room selection panel is not active in the hierarchy.
        /// </summary>
        public static bool IsRoomSelected => !Game.game.GetCreatorUI().GetRoomSelect().gameObject.activeInHierarchy;

        public static int roomCount => rooms.Count;

        void Awake() {
            instance = this;
        }

        [UsedImplicitly]
        void OnJoinedLobby() {
            RequestRooms();
        }

        [UsedImplicitly]
        void OnReceivedRoomListUpdate() {
            if (PhotonGame.IsGameRunning) return;
            FetchRooms();
        }

        public static void RequestRooms() {
            if (!PhotonNetwork.insideLobby) return;
            // Matches rooms whose C0 is 0, which CreateRoomCustomProperties always sets.
            PhotonNetwork.GetCustomRoomList(PhotonConnect.talnovoLobby, "C0 = 0");
        }

        public static void FetchRooms() {
            FetchRoomsFromPhoton();
        }

        static void FetchRoomsFromPhoton() {
            // The cache is cleared before rebuilding, so rooms from the previous fetch are
            // dropped.
            rooms.Clear();
            RoomInfo[] photon_rooms = PhotonNetwork.GetRoomList();
            foreach (RoomInfo info in photon_rooms) {
                TalnovoRoom room = new TalnovoRoom{ roomName = info.Name, playerCount = info.PlayerCount, maxPlayers = info.MaxPlayers, isOpen = info.IsOpen};

                try {
                    room.gameTitle = (string)info.CustomProperties["game_title"];
                    room.gameID = (int)info.CustomProperties["game_id"];
                    room.hostName = (string)info.CustomProperties["host_name"];
                } catch (InvalidCastException e) {
                    Debug.LogWarning("Recieved corrupted room data: " + e.StackTrace);
                    // A property of the wrong type throws InvalidCastException; that room is
                    // skipped with a warning.
                    continue;
                }
                rooms.Add(room);
            }

            // Raised after every rebuild, even when no rooms were read.
            OnFetchedRooms();
        }
        
        public static int GetPlayerCountInGame(int gameID) {
            // Adds up players across all rooms of one game: two rooms with gameID 5 and 2 and 3
            // players give 5.
            return rooms.Where(room => room.gameID == gameID).Sum(room => room.playerCount);
        }

        public static List<TalnovoRoom> GetRooms() {
            // Sorting descending on a bool puts joinable rooms first, and the sort keeps the
            // existing order otherwise; the result is a new list.
            return rooms.OrderByDescending(room => room.IsJoinable).ToList();
        }

        public static List<TalnovoRoom> GetRoomsWithGame(int gameId) {
            return rooms.Where(room => room.gameID == gameId).OrderByDescending(room => room.IsJoinable).ToList();
        }
        
        public static string[] CreateCustomPropertiesInLobby() {
            // The same four keys are read back in FetchRoomsFromPhoton.
            return new[] {"C0", "game_id", "host_name", "game_title"};
        }

        public static Hashtable CreateRoomCustomProperties() {
            // C0 is always 0, so every room created here passes the lobby filter.
            Hashtable roomProps = new Hashtable {
                {"C0", 0},
                {"game_id", Game.game.currentGameId},
                {"game_title", Game.game.currentGameTitle},
                {"host_name", PhotonNetwork.player.NickName}
            };
            return roomProps;
        }
    }
    
    public struct TalnovoRoom
    {
        public string roomName { get; set; }
        public int gameID { get; set; }
        public string gameTitle { get; set; }
        public string hostName { get; set; }
        public int playerCount { get; set; }
        public int maxPlayers { get; set; }
        public bool isOpen { get; set; }
        /// <summary>
        /// Open, not empty and not full: 3/4 open is joinable, while 0/4 and 4/4 are not.
        /// </summary>
        public bool IsJoinable => isOpen && playerCount != 0 && playerCount < maxPlayers;

        public override string ToString() {
            return $"Room: {roomName}, Game: {gameID}, Host: {hostName}, players: {playerCount}/{maxPlayers}, IsOpen: {isOpen}";
        }
    }
}
