// Stand-in for the Photon servers PUN talks to (master and game server), in this process: the rooms that
// exist, each in its lobby, and the room lists that lobbies give. A room closes when its last player
// leaves, as on Photon's servers.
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
    // (=, <>, !=, <, <=, >, >=) of properties, numbers and 'strings', joined by AND, OR, NOT and parentheses.
    // A property the room does not list is NULL, and no comparison with NULL holds.
    sealed class SqlFilter
    {
        static readonly string[] comparisons = { "=", "==", "<>", "!=", "<", "<=", ">", ">=" };
        readonly List<string> tokens;
        int at;

        SqlFilter(string text)
        {
            tokens = Regex.Matches(text, @"\s*('[^']*'|""[^""]*""|<>|!=|<=|>=|==|[=<>()]|-?\d+(\.\d+)?|\w+|\S)")
                .Cast<Match>().Select(m => m.Groups[1].Value).ToList();
        }

        internal static Func<Hashtable, bool> Parse(string text)
        {
            SqlFilter parser = new SqlFilter(text);
            Func<Hashtable, bool> filter = parser.Or();
            if (parser.at < parser.tokens.Count)
            {
                throw new FormatException("unexpected '" + parser.tokens[parser.at] + "' in \"" + text + "\"");
            }
            return filter;
        }

        string Next
        {
            get { return at < tokens.Count ? tokens[at] : null; }
        }

        bool Accept(string word)
        {
            if (!string.Equals(Next, word, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            at++;
            return true;
        }

        Func<Hashtable, bool> Or()
        {
            Func<Hashtable, bool> left = And();
            while (Accept("OR"))
            {
                Func<Hashtable, bool> a = left, b = And();
                left = p => a(p) || b(p);
            }
            return left;
        }

        Func<Hashtable, bool> And()
        {
            Func<Hashtable, bool> left = Not();
            while (Accept("AND"))
            {
                Func<Hashtable, bool> a = left, b = Not();
                left = p => a(p) && b(p);
            }
            return left;
        }

        Func<Hashtable, bool> Not()
        {
            if (Accept("NOT"))
            {
                Func<Hashtable, bool> inner = Not();
                return p => !inner(p);
            }
            if (Accept("("))
            {
                Func<Hashtable, bool> inner = Or();
                if (!Accept(")"))
                {
                    throw new FormatException("')' missing");
                }
                return inner;
            }
            Func<Hashtable, object> left = Operand();
            string op = Next;
            if (!comparisons.Contains(op))
            {
                throw new FormatException("a comparison is missing before '" + op + "'");
            }
            at++;
            Func<Hashtable, object> right = Operand();
            return p => Compare(left(p), op, right(p));
        }

        Func<Hashtable, object> Operand()
        {
            string token = Next;
            if (token == null)
            {
                throw new FormatException("the filter ends too early");
            }
            at++;
            if (token[0] == '\'' || token[0] == '"')
            {
                string text = token.Substring(1, token.Length - 2);
                return p => text;
            }
            if (double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
            {
                return p => number;
            }
            if (Regex.IsMatch(token, @"^[A-Za-z_]\w*$"))
            {
                return p => p[token];
            }
            throw new FormatException("unexpected '" + token + "'");
        }

        static bool Compare(object a, string op, object b)
        {
            if (a == null || b == null)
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
