// Stand-in for the Photon servers PUN talks to (master and game server), in this process: the rooms that
// exist, each in its lobby, and the room lists that lobbies give. A room keeps its scene objects and
// closes when its last player leaves; a leaving master client's role passes on, as on Photon's servers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using ExitGames.Client.Photon;

internal static class PhotonServer
{
    static readonly List<Room> rooms = new List<Room>();
    static Random roomNames = new Random(0);

    internal static Room Find(string name)
    {
        return rooms.Find(r => r.name == name);
    }

    // A room created without a name gets one from the server (a GUID; made from a fixed seed so runs repeat).
    internal static Room Create(string name, RoomOptions options, TypedLobby lobby, bool cleanUpOnLeave)
    {
        byte[] bytes = new byte[16];
        roomNames.NextBytes(bytes);
        Room room = new Room(name ?? new Guid(bytes).ToString(), options, lobby, cleanUpOnLeave);
        rooms.Add(room);
        return room;
    }

    // Why the servers refuse a player entry to the room (PUN's error code and message), or null.
    internal static object[] Refusal(Room room)
    {
        return room == null ? new object[] { (short)32758, "Game does not exist" }
            : !room.open ? new object[] { (short)32764, "Game closed" }
            : room.maxPlayers > 0 && room.playerCount >= room.maxPlayers ? new object[] { (short)32765, "Game full" }
            : null;
    }

    internal static void Leave(Room room, PhotonPlayer player)
    {
        room.Remove(player);
        if (room.players.Count == 0)
        {
            rooms.Remove(room);
        }
    }

    // The rooms of a lobby, as listed there; an SQL lobby's query (sqlFilter) picks by the listed properties.
    internal static RoomInfo[] List(TypedLobby lobby, string sqlFilter)
    {
        Func<Hashtable, bool> filter = sqlFilter == null ? (p => true) : SqlFilter.Parse(sqlFilter);
        return rooms.Where(r => r.lobby.Is(lobby)).Select(r => r.Listed()).Where(r => filter(r.properties)).ToArray();
    }

    internal static void Reset()
    {
        rooms.Clear();
        roomNames = new Random(0);
    }

    // The where-clause of an SQL lobby's query, over the listed properties (C0 ... C9): comparisons
    // (=, <>, !=, <, <=, >, >=) of a property with a number or a 'string', joined by AND. A property the
    // room does not list is NULL, and no comparison with NULL holds.
    static class SqlFilter
    {
        internal static Func<Hashtable, bool> Parse(string text)
        {
            Func<Hashtable, bool>[] comparisons = Regex.Split(text.Trim(), @"\s+AND\s+", RegexOptions.IgnoreCase).Select(Comparison).ToArray();
            return p => comparisons.All(c => c(p));
        }

        static Func<Hashtable, bool> Comparison(string text)
        {
            Match m = Regex.Match(text, @"^(\w+)\s*(==?|<>|!=|<=|>=|<|>)\s*('[^']*'|-?\d+(\.\d+)?)$");
            if (!m.Success)
            {
                throw new FormatException("can't read \"" + text + "\"");
            }
            string key = m.Groups[1].Value;
            string op = m.Groups[2].Value;
            string token = m.Groups[3].Value;
            object value = token[0] == '\'' ? token.Substring(1, token.Length - 2) : (object)double.Parse(token, NumberStyles.Float, CultureInfo.InvariantCulture);
            return p => Compare(p[key], op, value);
        }

        static bool Compare(object a, string op, object b)
        {
            if (a == null)
            {
                return false;
            }
            int order;
            if (IsNumber(a) && IsNumber(b))
            {
                order = Convert.ToDouble(a, CultureInfo.InvariantCulture).CompareTo(Convert.ToDouble(b, CultureInfo.InvariantCulture));
            }
            else if (a is string sa && b is string sb)
            {
                order = string.CompareOrdinal(sa, sb);
            }
            else
            {
                return op == "<>" || op == "!=";
            }
            switch (op)
            {
                case "<>":
                case "!=":
                    return order != 0;
                case "<":
                    return order < 0;
                case "<=":
                    return order <= 0;
                case ">":
                    return order > 0;
                case ">=":
                    return order >= 0;
                default:
                    return order == 0;
            }
        }

        static bool IsNumber(object o)
        {
            return o is int || o is long || o is short || o is byte || o is sbyte || o is ushort || o is uint
                || o is ulong || o is float || o is double || o is decimal;
        }
    }
}
