// Stand-in for PUN Classic's rooms and lobbies: RoomInfo (a room as the lobby lists it), Room (the room
// the client is in), RoomOptions, TypedLobby and LobbyType.
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;

public enum LobbyType : byte
{
    Default = 0,
    SqlLobby = 2
}

public class TypedLobby
{
    internal static readonly TypedLobby Default = new TypedLobby("", LobbyType.Default);

    internal readonly string name;
    internal readonly LobbyType type;

    public TypedLobby(string name, LobbyType type)
    {
        this.name = name ?? "";
        this.type = type;
    }

    internal bool Is(TypedLobby other)
    {
        return other != null && other.name == name && other.type == type;
    }
}

public class RoomOptions
{
    public byte MaxPlayers;
    public Hashtable CustomRoomProperties;
    public string[] CustomRoomPropertiesForLobby = new string[0];
}

public class RoomInfo
{
    internal readonly Hashtable properties = new Hashtable();
    internal string name;
    internal byte maxPlayers;
    internal bool open = true;
    internal int playerCount;

    internal RoomInfo()
    {
    }

    public Hashtable CustomProperties
    {
        get { return properties; }
    }

    public string Name
    {
        get { return name; }
    }

    public int PlayerCount
    {
        get { return playerCount; }
    }

    // 0: no limit.
    public int MaxPlayers
    {
        get { return maxPlayers; }
    }

    public bool IsOpen
    {
        get { return open; }
    }

    // Sets (or, for a null value, removes) the properties with string keys, as Photon keeps them.
    internal static void Merge(Hashtable target, Hashtable changes)
    {
        foreach (KeyValuePair<object, object> change in changes.Where(c => c.Key is string).ToArray())
        {
            if (change.Value == null)
            {
                target.Remove(change.Key);
            }
            else
            {
                target[change.Key] = change.Value;
            }
        }
    }
}

public class Room : RoomInfo
{
    internal readonly TypedLobby lobby;
    internal readonly string[] propertiesListedInLobby;
    internal readonly bool cleanUpOnLeave;
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    // The scene objects instantiated in the room (InstantiateSceneObject), which stay with the room.
    internal readonly List<(string prefabName, Vector3 position, Quaternion rotation, int[] viewIds)> sceneObjects = new List<(string, Vector3, Quaternion, int[])>();
    internal int masterClientId;
    internal int lastActorId;

    internal Room(string name, RoomOptions options, TypedLobby lobby, bool cleanUpOnLeave)
    {
        this.name = name;
        this.lobby = lobby;
        this.cleanUpOnLeave = cleanUpOnLeave;
        propertiesListedInLobby = options?.CustomRoomPropertiesForLobby ?? new string[0];
        if (options != null)
        {
            maxPlayers = options.MaxPlayers;
            if (options.CustomRoomProperties != null)
            {
                Merge(properties, options.CustomRoomProperties);
            }
        }
    }

    public new bool IsOpen
    {
        get { return open; }
        set { open = value; }
    }

    // Sets (or, for a null value, removes) the room's properties.
    public bool SetCustomProperties(Hashtable propertiesToSet)
    {
        if (propertiesToSet == null)
        {
            return false;
        }
        Merge(properties, propertiesToSet);
        return true;
    }

    internal void Add(PhotonPlayer player)
    {
        player.actorId = ++lastActorId;
        players.Add(player);
        playerCount = players.Count;
        if (masterClientId == 0)
        {
            masterClientId = player.actorId;
        }
    }

    internal void Remove(PhotonPlayer player)
    {
        players.Remove(player);
        playerCount = players.Count;
        // The master client's role passes to the remaining player who joined first.
        if (player.actorId == masterClientId)
        {
            masterClientId = players.Count == 0 ? 0 : players.Min(p => p.actorId);
        }
        player.actorId = -1;
    }

    // The room as the lobby lists it: only the properties named for the lobby.
    internal RoomInfo Listed()
    {
        RoomInfo info = new RoomInfo { name = name, maxPlayers = maxPlayers, open = open, playerCount = playerCount };
        foreach (string key in propertiesListedInLobby.Where(k => properties.ContainsKey(k)))
        {
            info.properties[key] = properties[key];
        }
        return info;
    }
}
