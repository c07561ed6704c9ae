// Stand-in for PUN Classic's PhotonPlayer: a player of a room, numbered by the room (its actor ID, -1
// outside a room). The local player is the one client in this process; other players (the guests the
// start and the tests add) are only entries of the room.
public class PhotonPlayer
{
    internal int actorId = -1;

    internal PhotonPlayer()
    {
    }

    public int ID
    {
        get { return actorId; }
    }

    public bool IsLocal
    {
        get { return ReferenceEquals(this, PhotonNetwork.player); }
    }

    public bool IsMasterClient
    {
        get
        {
            Room room = PhotonNetwork.room;
            return room != null && room.masterClientId == actorId;
        }
    }

    public string NickName { get; set; } = "";

    // The player of that actor ID: the local player, or a player of the client's room.
    internal static PhotonPlayer Find(int id)
    {
        Room room = PhotonNetwork.room;
        if (id == PhotonNetwork.player.ID)
        {
            return PhotonNetwork.player;
        }
        return room == null ? null : room.players.Find(p => p.ID == id);
    }
}
