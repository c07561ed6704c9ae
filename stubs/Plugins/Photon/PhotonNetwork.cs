// Stand-in for PUN Classic's PhotonNetwork (PUN 1.8x/1.9x API): the one client in this process and its
// connection to the stand-in Photon servers (PhotonServer), also in this process. A request is answered
// at the end of the frame it was made in, and PUN's callbacks (OnConnectedToMaster, OnJoinedLobby,
// OnJoinedRoom, ...) go to every MonoBehaviour of the scene as PUN sends them. Offline mode answers at
// once, with the same callbacks, as in PUN.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class PhotonNetwork
{
    internal enum ClientState
    {
        Disconnected,
        Connecting,
        ConnectedToMaster,
        Joining,
        Joined,
        Leaving,
        Disconnecting
    }

    const int MaxViewIds = 1000;

    sealed class Pending
    {
        internal int due;
        internal int generation;
        internal Action answer;
    }

    static readonly PhotonPlayer localPlayer = new PhotonPlayer();
    static readonly List<Pending> pending = new List<Pending>();
    static readonly List<GameObject> instantiated = new List<GameObject>();
    static ClientState state;
    static bool offline;
    static bool inLobby;
    static TypedLobby lobby = TypedLobby.Default;
    static Room currentRoom;
    static RoomInfo[] roomList = new RoomInfo[0];
    static int frame;
    static int generation;
    static float nextSerializeTime;
    static int lastSceneViewSubId;
    static int sendRateValue = 20;
    static int sendRateOnSerializeValue = 10;

    static PhotonNetwork()
    {
        PlayerLoop.endOfFrame += Service;
    }

    public static bool autoCleanUpPlayerObjects = true;

    public static bool offlineMode
    {
        get { return offline; }
        set
        {
            if (value == offline)
            {
                return;
            }
            if (value && connected)
            {
                Debug.LogError("Can't start OFFLINE mode while connected!");
                return;
            }
            // The connection to the servers is dropped; what it still had on the way is never dispatched.
            generation++;
            if (currentRoom != null)
            {
                DropRoom();
            }
            LeaveLobby();
            state = ClientState.Disconnected;
            offline = value;
            if (value)
            {
                SendMonoMessage("OnConnectedToMaster");
            }
        }
    }

    public static bool connected
    {
        get
        {
            return offline || state == ClientState.ConnectedToMaster || state == ClientState.Joining
                || state == ClientState.Joined || state == ClientState.Leaving;
        }
    }

    public static bool inRoom
    {
        get { return offline ? currentRoom != null : state == ClientState.Joined; }
    }

    public static bool insideLobby
    {
        get { return inLobby; }
    }

    public static bool isMasterClient
    {
        get { return offline || (currentRoom != null && currentRoom.masterClientId == localPlayer.ID); }
    }

    public static PhotonPlayer player
    {
        get { return localPlayer; }
    }

    public static Room room
    {
        get { return currentRoom; }
    }

    public static int sendRate
    {
        get { return sendRateValue; }
        set
        {
            if (value > 60)
            {
                Debug.LogError("Error: Max number of messages per second is 60. But setting it higher than 20 is not recommended.");
            }
            sendRateValue = value;
            if (value < sendRateOnSerializeValue)
            {
                sendRateOnSerializeValue = value;
            }
        }
    }

    public static int sendRateOnSerialize
    {
        get { return sendRateOnSerializeValue; }
        set
        {
            if (value > sendRateValue)
            {
                Debug.LogError("Error: Can't set the OnSerialize SendRate higher than the overall SendRate.");
                value = sendRateValue;
            }
            sendRateOnSerializeValue = value;
        }
    }

    // The server's time in seconds, in milliseconds steps: the stand-in engine's clock, which goes on
    // while the game's time is paused.
    public static double time
    {
        get { return new PhotonMessageInfo(ServerTimestamp).timestamp; }
    }

    internal static int ServerTimestamp
    {
        get { return (int)Math.Round(Time.realtimeSinceStartup * 1000.0); }
    }

    // The round trip to the servers: answers come at the end of the frame, within one frame step.
    public static int GetPing()
    {
        return connected && !offline ? (int)Math.Round(PlayerLoop.FrameStep * 1000f) : 0;
    }

    // Connects to the master server. The game's server settings leave "auto-join lobby" off, so the
    // client gets OnConnectedToMaster (not OnJoinedLobby) and joins a lobby when it asks.
    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (state != ClientState.Disconnected)
        {
            Debug.LogWarning("ConnectUsingSettings() failed. Can only connect while in state 'Disconnected'. Current state: " + state);
            return false;
        }
        if (offline)
        {
            offlineMode = false;
            Debug.LogWarning("ConnectUsingSettings() disabled the offline mode. No longer offline.");
        }
        state = ClientState.Connecting;
        Later(() =>
        {
            state = ClientState.ConnectedToMaster;
            SendMonoMessage("OnConnectedToMaster");
        });
        return true;
    }

    public static void Disconnect()
    {
        if (offline)
        {
            offlineMode = false;
            SendMonoMessage("OnDisconnectedFromPhoton");
            return;
        }
        if (state == ClientState.Disconnected || state == ClientState.Disconnecting)
        {
            return;
        }
        generation++;
        state = ClientState.Disconnecting;
        Later(() =>
        {
            if (currentRoom != null)
            {
                LeftRoom();
            }
            LeaveLobby();
            state = ClientState.Disconnected;
            SendMonoMessage("OnDisconnectedFromPhoton");
        });
    }

    public static bool JoinLobby(TypedLobby typedLobby)
    {
        if (offline || state != ClientState.ConnectedToMaster)
        {
            return false;
        }
        lobby = typedLobby ?? TypedLobby.Default;
        Later(() =>
        {
            if (state != ClientState.ConnectedToMaster)
            {
                return;
            }
            inLobby = true;
            SendMonoMessage("OnJoinedLobby");
            roomList = PhotonServer.List(lobby, null);
            SendMonoMessage("OnReceivedRoomListUpdate");
        });
        return true;
    }

    // The room list the lobby (or the last GetCustomRoomList) gave.
    public static RoomInfo[] GetRoomList()
    {
        return roomList.ToArray();
    }

    public static bool GetCustomRoomList(TypedLobby typedLobby, string sqlLobbyFilter)
    {
        if (offline || state != ClientState.ConnectedToMaster)
        {
            Debug.LogError("GetCustomRoomList is only available on the Master Server. Current state: " + state);
            return false;
        }
        if (typedLobby == null || typedLobby.type != LobbyType.SqlLobby || string.IsNullOrEmpty(sqlLobbyFilter))
        {
            Debug.LogError("GetCustomRoomList needs a lobby of type SqlLobby and a filter.");
            return false;
        }
        Later(() =>
        {
            if (state != ClientState.ConnectedToMaster)
            {
                return;
            }
            try
            {
                roomList = PhotonServer.List(typedLobby, sqlLobbyFilter);
            }
            catch (FormatException e)
            {
                Debug.LogError("GetCustomRoomList failed: " + e.Message);
                return;
            }
            SendMonoMessage("OnReceivedRoomListUpdate");
        });
        return true;
    }

    public static bool CreateRoom(string roomName)
    {
        return CreateRoom(roomName, null, null);
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (offline)
        {
            return EnterOfflineRoom("CreateRoom", roomName, roomOptions);
        }
        if (!OnMasterServer("CreateRoom"))
        {
            return false;
        }
        TypedLobby roomLobby = typedLobby ?? (inLobby ? lobby : TypedLobby.Default);
        bool cleanUp = autoCleanUpPlayerObjects;
        state = ClientState.Joining;
        Later(() =>
        {
            if (roomName != null && PhotonServer.Find(roomName) != null)
            {
                state = ClientState.ConnectedToMaster;
                SendMonoMessage("OnPhotonCreateRoomFailed", new object[] { (short)32766, "A game with the specified id already exist." });
                return;
            }
            EnterRoom(PhotonServer.Create(roomName, roomOptions, roomLobby, cleanUp), true);
        });
        return true;
    }

    public static bool JoinRoom(string roomName)
    {
        if (offline)
        {
            return EnterOfflineRoom("JoinRoom", roomName, null);
        }
        if (!OnMasterServer("JoinRoom"))
        {
            return false;
        }
        if (string.IsNullOrEmpty(roomName))
        {
            Debug.LogError("JoinRoom failed. A roomname is required. If you don't know one, how will you join?");
            return false;
        }
        state = ClientState.Joining;
        Later(() =>
        {
            Room found = PhotonServer.Find(roomName);
            object[] failure = PhotonServer.Refusal(found);
            if (failure != null)
            {
                state = ClientState.ConnectedToMaster;
                SendMonoMessage("OnPhotonJoinRoomFailed", failure);
                return;
            }
            EnterRoom(found, false);
        });
        return true;
    }

    // Offline, creating or joining a room enters a new one at once (OnCreatedRoom, OnJoinedRoom), as in PUN.
    static bool EnterOfflineRoom(string operation, string roomName, RoomOptions roomOptions)
    {
        if (currentRoom != null)
        {
            Debug.LogError(operation + " failed. In offline mode you still have to leave a room to enter another.");
            return false;
        }
        EnterRoom(new Room(roomName, roomOptions, null, autoCleanUpPlayerObjects), true);
        return true;
    }

    static bool OnMasterServer(string operation)
    {
        if (state == ClientState.ConnectedToMaster)
        {
            return true;
        }
        Debug.LogError(operation + " failed. Client is not on Master Server or not yet ready to call operations. Wait for callback: OnJoinedLobby or OnConnectedToMaster.");
        return false;
    }

    // Leaves the room; online the client then goes back to the master server (OnConnectedToMaster).
    public static bool LeaveRoom(bool becomeInactive = true)
    {
        if (offline)
        {
            if (currentRoom != null)
            {
                DropRoom();
            }
            SendMonoMessage("OnLeftRoom");
            return true;
        }
        if (state != ClientState.Joined)
        {
            Debug.LogWarning("Not sending leave operation. State is not 'Joined': " + state);
            return false;
        }
        state = ClientState.Leaving;
        Later(() =>
        {
            LeftRoom();
            Later(() =>
            {
                state = ClientState.ConnectedToMaster;
                SendMonoMessage("OnConnectedToMaster");
            });
        });
        return true;
    }

    // Instantiates the prefab as a scene object: owned by the room, kept by the master client. The prefab is
    // what Resources.Load(prefabName) gives: the placeholder prefab named by the path's last part, given the
    // PhotonView a PUN prefab carries.
    public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data)
    {
        if (!inRoom)
        {
            Debug.LogError("Failed to InstantiateSceneObject prefab: " + prefabName + ". Client should be in a room. Current connectionStateDetailed: " + state);
            return null;
        }
        if (!isMasterClient)
        {
            Debug.LogError("Failed to InstantiateSceneObject prefab: " + prefabName + ". Client is not the MasterClient in this room.");
            return null;
        }
        HashSet<int> used = new HashSet<int>(PlayerLoop.FindObjects(typeof(PhotonView), true).Cast<PhotonView>().Select(v => v.viewID));
        int[] viewIds = NetworkPrefab(prefabName).GetComponentsInChildren<PhotonView>(true).Select(v => AllocateSceneViewId(used)).ToArray();
        // The servers keep the room's objects with the room, for the clients that join it later.
        currentRoom.sceneObjects.Add((prefabName, position, rotation, viewIds));
        return InstantiateScene(prefabName, position, rotation, viewIds);
    }

    // What Resources.Load(prefabName) gives, with the PhotonView a PUN prefab carries.
    static GameObject NetworkPrefab(string prefabName)
    {
        GameObject prefab = Placeholders.Prefab(prefabName.Substring(prefabName.LastIndexOf('/') + 1));
        if (prefab.GetComponentInChildren<PhotonView>(true) == null)
        {
            prefab.AddComponent<PhotonView>();
        }
        return prefab;
    }

    // A scene object with its view IDs, on this client.
    static GameObject InstantiateScene(string prefabName, Vector3 position, Quaternion rotation, int[] viewIds)
    {
        GameObject prefab = NetworkPrefab(prefabName);
        PhotonView[] prefabViews = prefab.GetComponentsInChildren<PhotonView>(true);
        GameObject go;
        try
        {
            for (int i = 0; i < prefabViews.Length; i++)
            {
                prefabViews[i].viewIdField = viewIds[i];
                prefabViews[i].ownerId = 0;
            }
            go = UnityEngine.Object.Instantiate(prefab, position, rotation);
        }
        finally
        {
            foreach (PhotonView view in prefabViews)
            {
                view.viewIdField = 0;
                view.ownerId = 0;
            }
        }
        instantiated.RemoveAll(g => g == null);
        instantiated.Add(go);
        PlayerLoop.SendMessage(go, "OnPhotonInstantiate", new PhotonMessageInfo(ServerTimestamp));
        return go;
    }

    static int AllocateSceneViewId(HashSet<int> used)
    {
        for (int i = 1; i < MaxViewIds; i++)
        {
            lastSceneViewSubId = lastSceneViewSubId % (MaxViewIds - 1) + 1;
            if (used.Add(lastSceneViewSubId))
            {
                return lastSceneViewSubId;
            }
        }
        throw new InvalidOperationException("AllocateSceneViewID() failed. Was not able to find unused view ID.");
    }

    // An RPC goes to the targets in this process: this client is one of All*, and the master client when
    // it is master; the clients of Others (and of other players) are not here. Through the server (online
    // ...ViaServer) it comes back at the end of the frame. Buffering keeps RPCs for clients that join
    // later; these servers keep none (a client that joins gets the room's objects, not their RPCs).
    internal static void RPC(PhotonView view, string methodName, PhotonTargets target, object[] parameters)
    {
        if (!CanSend(methodName))
        {
            return;
        }
        switch (target)
        {
            case PhotonTargets.All:
            case PhotonTargets.AllBuffered:
                view.ExecuteRpc(methodName, parameters);
                break;
            case PhotonTargets.MasterClient:
                if (isMasterClient)
                {
                    view.ExecuteRpc(methodName, parameters);
                }
                break;
            case PhotonTargets.AllViaServer:
            case PhotonTargets.AllBufferedViaServer:
                if (offline)
                {
                    view.ExecuteRpc(methodName, parameters);
                }
                else
                {
                    Room sentIn = currentRoom;
                    Later(() =>
                    {
                        if (view != null && currentRoom == sentIn)
                        {
                            view.ExecuteRpc(methodName, parameters);
                        }
                    });
                }
                break;
        }
    }

    internal static void RPC(PhotonView view, string methodName, PhotonPlayer targetPlayer, object[] parameters)
    {
        if (!CanSend(methodName))
        {
            return;
        }
        if (targetPlayer == null)
        {
            Debug.LogError("RPC can't be sent to target PhotonPlayer being null! Did not send \"" + methodName + "\" call.");
            return;
        }
        if (targetPlayer.ID == localPlayer.ID)
        {
            view.ExecuteRpc(methodName, parameters);
        }
    }

    static bool CanSend(string methodName)
    {
        if (!connected)
        {
            Debug.LogError("Cannot send messages when not connected. Either connect to Photon OR use offline mode!");
            return false;
        }
        if (currentRoom == null)
        {
            Debug.LogWarning("RPCs can only be sent in rooms. Call of \"" + methodName + "\" gets executed locally only, if at all.");
            return false;
        }
        return true;
    }

    static void EnterRoom(Room joined, bool created)
    {
        // The room's objects, which come to a client that joins it after it has joined.
        (string, Vector3, Quaternion, int[])[] sceneObjects = joined.sceneObjects.ToArray();
        LeaveLobby();
        joined.Add(localPlayer);
        currentRoom = joined;
        if (!offline)
        {
            state = ClientState.Joined;
        }
        if (created)
        {
            SendMonoMessage("OnCreatedRoom");
        }
        SendMonoMessage("OnJoinedRoom");
        foreach ((string prefabName, Vector3 position, Quaternion rotation, int[] viewIds) in sceneObjects)
        {
            InstantiateScene(prefabName, position, rotation, viewIds);
        }
    }

    static void LeftRoom()
    {
        DropRoom();
        SendMonoMessage("OnLeftRoom");
    }

    // The client is out of its room; the room's own objects go with it if the room cleans up.
    static void DropRoom()
    {
        Room left = currentRoom;
        currentRoom = null;
        PhotonServer.Leave(left, localPlayer);
        if (left.cleanUpOnLeave)
        {
            foreach (GameObject go in instantiated.Where(g => g != null))
            {
                UnityEngine.Object.Destroy(go);
            }
        }
        instantiated.Clear();
    }

    static void LeaveLobby()
    {
        roomList = new RoomInfo[0];
        inLobby = false;
    }

    // PUN's SendMonoMessage: the callback goes to every active GameObject with a MonoBehaviour.
    internal static void SendMonoMessage(string methodName, object parameter = null)
    {
        GameObject[] targets = PlayerLoop.AllGameObjects()
            .Where(g => g.activeInHierarchy && g.components.Any(c => c is UnityEngine.MonoBehaviour))
            .ToArray();
        foreach (GameObject go in targets)
        {
            if (go != null)
            {
                PlayerLoop.SendMessage(go, methodName, parameter);
            }
        }
    }

    // The servers' answer to a request of this frame, dispatched at the end of the frame (of the next one
    // for a request made while answers are being dispatched).
    internal static void Later(Action answer)
    {
        pending.Add(new Pending { due = frame + 1, generation = generation, answer = answer });
    }

    // PhotonHandler's part, once a frame: dispatch what came from the servers (never in offline mode),
    // then, in a room with other players, the updates of the views this client owns, at
    // sendRateOnSerialize; as in PUN, none are written while the client is alone in its room.
    static void Service()
    {
        frame++;
        if (offline)
        {
            return;
        }
        foreach (Pending p in pending.Where(p => p.due <= frame).ToArray())
        {
            pending.Remove(p);
            if (p.generation != generation)
            {
                continue;
            }
            try
            {
                p.answer();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
        if (!inRoom || currentRoom.playerCount <= 1 || Time.realtimeSinceStartup < nextSerializeTime)
        {
            return;
        }
        nextSerializeTime = Time.realtimeSinceStartup + 1f / sendRateOnSerializeValue;
        PhotonMessageInfo info = new PhotonMessageInfo(ServerTimestamp);
        foreach (PhotonView view in PlayerLoop.FindObjects(typeof(PhotonView), false).Cast<PhotonView>().ToArray())
        {
            if (view != null && view.enabled && view.IsMine)
            {
                try
                {
                    view.Serialize(info);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }

    // For the start and the tests: back to a client that never connected, with no rooms on the servers.
    internal static void Reset()
    {
        pending.Clear();
        instantiated.Clear();
        generation++;
        state = ClientState.Disconnected;
        offline = false;
        inLobby = false;
        lobby = TypedLobby.Default;
        currentRoom = null;
        roomList = new RoomInfo[0];
        localPlayer.actorId = -1;
        localPlayer.NickName = "";
        nextSerializeTime = 0f;
        lastSceneViewSubId = 0;
        sendRateValue = 20;
        sendRateOnSerializeValue = 10;
        autoCleanUpPlayerObjects = true;
        PhotonServer.Reset();
    }
}
