// Stand-in for the game's web server: the addresses it serves and the data behind them, kept in memory.
// It starts with the plain data of Seed.json (authors, channels, published games, collection categories
// and elements) and keeps what it is sent (accounts, likes, plays, comments, shared games, screenshots);
// every answer is computed from what it holds, in the JSON forms the scripts read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServerStandIn
{
    public sealed partial class GameServer
    {
        sealed class User
        {
            public int ID;
            public string nickname, description = "", profile_picture = "", salt, hash, token;
            public int coinz, poinz_build, poinz_play;
        }

        sealed class Channel
        {
            public int ID;
            public string display_name, description;
        }

        sealed class Game
        {
            public int ID, author_id, channel_id, likes, plays, image;
            public string title, description = "", date, scene_data;
        }

        sealed class Comment
        {
            public int ID, post_id, user_id;
            public string date, content;
        }

        sealed class Category
        {
            public int term_id;
            public string name, slug;
        }

        sealed class Element
        {
            public int ID;
            public string title, slug;
            public List<string> category_slugs = new List<string>();
        }

        sealed class Data
        {
            public List<User> users = new List<User>();
            public List<Channel> channels = new List<Channel>();
            public List<Game> games = new List<Game>();
            public List<Comment> comments = new List<Comment>();
            public List<Category> categories = new List<Category>();
            public List<Element> elements = new List<Element>();
            public Dictionary<int, byte[]> uploads = new Dictionary<int, byte[]>();
        }

        Data data;
        HashSet<string> assetClasses;

        // The data the server starts with, and the addresses it serves.
        void Routes()
        {
            // The seed's scenes are written as JSON objects; the server holds them as the strings it sends.
            using (Stream seed = typeof(GameServer).Assembly.GetManifestResourceStream("Seed.json"))
            {
                JObject json = JObject.Parse(new StreamReader(seed).ReadToEnd());
                foreach (JToken scene in json.SelectTokens("$..scene_data").ToList())
                {
                    scene.Replace(scene.ToString(Formatting.None));
                }
                data = json.ToObject<Data>();
            }

            // The account: register, log in (TalnovoUserWrapper), and the old sign-in by long-term token.
            Route("/register", Register);
            Route("/login", LogIn);
            Route("/authenticate", r => r["long_term_token"] == null ? new { type = "ok" }
                : UserByToken(r["long_term_token"]) is User u ? new { type = "UserData", username = u.nickname, id = u.ID, longTermToken = u.token, coins = u.coinz, poinzBuild = u.poinz_build, poinzPlay = u.poinz_play }
                : (object)new { type = "TalnovoError", status = 403, message = "Unknown token." });
            Route("/users", AddToUser);
            Route("/search-user", r => new { results = data.users.Where(u => Has(u.nickname, r["keyword"])).Select(u => u.nickname).ToArray() });

            // Published games, their channels, likes, plays and comments.
            Route("/games", Games);
            Route("/get-game", r => Find(data.games, g => g.ID, r["game_id"]) is Game g ? g.scene_data : NotFound(r));
            Route("/channels", r => new { array = Page(data.channels, r).Select(c => new { c.ID, c.display_name, c.description, cover_picture = Images(""), profile_picture = Images("") }).ToArray() });
            Route("/like-game", r => Find(data.games, g => g.ID, r["game_id"]) is Game g ? (++g.likes).ToString() : NotFound(r));
            Route("/register-play", r => Find(data.games, g => g.ID, r["game_id"]) is Game g ? (++g.plays).ToString() : NotFound(r));
            Route("/comments", Comments);
            Route("/share-game", Share);
            Route("/uploads", r => int.TryParse(r["file"], out int id) && data.uploads.TryGetValue(id, out byte[] file) ? file : NotFound(r));

            // The collection of game elements, and their asset bundles (https://bundles.../VERSION/SLUG).
            Route("/collection-categories", r => new { collection_categories = data.categories });
            Route("/collection", r => Elements(data.elements, r));
            Route("/collection-by-category", r => Elements(data.elements.Where(e => e.category_slugs.Contains(data.categories.FirstOrDefault(c => c.term_id.ToString() == r["term_id"])?.slug)), r));
            Route("/search-game-elements", r => Elements(data.elements.Where(e => Has(e.title, r["search_term"]) || Has(e.slug, r["search_term"])), r));
            Route("/bundles", Bundle);
        }

        static Status Error(int code, string message)
        {
            return new Status { Code = code, Body = new { type = "error", status = code, message } };
        }

        static Status NotFound(Request r)
        {
            return Error(404, "Not found: " + r.Path);
        }

        static T Find<T>(IEnumerable<T> items, Func<T, int> id, string wanted) where T : class
        {
            return items.FirstOrDefault(i => id(i).ToString() == wanted);
        }

        static bool Has(string text, string term)
        {
            return !string.IsNullOrEmpty(term) && text != null && text.Contains(term, StringComparison.OrdinalIgnoreCase);
        }

        static IEnumerable<T> Page<T>(IEnumerable<T> items, Request r)
        {
            return items.Skip(int.TryParse(r["offset"], out int offset) ? offset : 0).Take(int.TryParse(r["count"], out int count) ? count : 20);
        }

        static object Images(string url)
        {
            return new { thumbnail = url, medium = url, large = url };
        }

        static string Hash(string password, string salt)
        {
            return Convert.ToBase64String(Rfc2898DeriveBytes.Pbkdf2(password, Convert.FromBase64String(salt), 10000, HashAlgorithmName.SHA256, 32));
        }

        User UserByToken(string token)
        {
            return string.IsNullOrEmpty(token) ? null : data.users.FirstOrDefault(u => u.token == token);
        }

        User UserByName(string name)
        {
            return data.users.FirstOrDefault(u => string.Equals(u.nickname, name, StringComparison.OrdinalIgnoreCase));
        }

        static object PublicUser(User u)
        {
            return u == null ? new { nickname = "", profile_picture = "", description = "", ID = 0 } : (object)new { u.nickname, u.profile_picture, u.description, u.ID };
        }

        // A signed-in user as TalnovoUserWrapper: a new token and the public user.
        static object SignedIn(User u)
        {
            u.token = Guid.NewGuid().ToString("N");
            return new { userToken = u.token, user = PublicUser(u) };
        }

        object Register(Request r)
        {
            if (string.IsNullOrEmpty(r["username"]) || string.IsNullOrEmpty(r["password"]))
            {
                return Error(400, "Please enter a username and a password.");
            }
            if (UserByName(r["username"]) != null)
            {
                return Error(409, "The username " + r["username"] + " is taken.");
            }
            User user = new User { ID = data.users.Max(u => u.ID) + 1, nickname = r["username"], salt = Convert.ToBase64String(RandomNumberGenerator.GetBytes(16)) };
            user.hash = Hash(r["password"], user.salt);
            data.users.Add(user);
            return SignedIn(user);
        }

        object LogIn(Request r)
        {
            if (string.IsNullOrEmpty(r["username"]) || string.IsNullOrEmpty(r["password"]))
            {
                return Error(400, "Please enter your username and password.");
            }
            User user = UserByName(r["username"]);
            // Authors of the seed have no password: they cannot log in.
            if (user?.hash == null || user.hash != Hash(r["password"], user.salt))
            {
                return Error(403, "Wrong username or password.");
            }
            return SignedIn(user);
        }

        object AddToUser(Request r)
        {
            User user = UserByName(r["username"]);
            if (user == null || !int.TryParse(r["amount"], out int amount))
            {
                return NotFound(r);
            }
            if (r["action"] == "add_coinz_to_user")
            {
                user.coinz += amount;
            }
            else if (r["poinz_type"] == "poinz_play")
            {
                user.poinz_play += amount;
            }
            else
            {
                user.poinz_build += amount;
            }
            return new { username = user.nickname, coinz = user.coinz, poinz_build = user.poinz_build, poinz_play = user.poinz_play };
        }

        // A game as GameData: the list form, or the full one with its scene and comments.
        object GameData(Game g, Request r, bool full)
        {
            User author = data.users.FirstOrDefault(u => u.ID == g.author_id);
            return new
            {
                g.ID,
                scene_data = full ? g.scene_data : "",
                author = new { ID = g.author_id, author?.nickname, author?.profile_picture, games_count = data.games.Count(x => x.author_id == g.author_id) },
                g.title,
                g.description,
                g.likes,
                g.plays,
                g.author_id,
                image_attachment_sizes = Images(g.image == 0 ? "" : "https://" + r.Host + "/uploads?file=" + g.image),
                g.date,
                title_truncated = g.title.Length <= 24 ? g.title : g.title.Substring(0, 24) + "...",
                comments = full ? data.comments.Where(c => c.post_id == g.ID).OrderByDescending(c => c.ID).Select(CommentData).ToArray() : new object[0],
                permalink = "https://" + r.Host + "/games/" + g.ID
            };
        }

        object CommentData(Comment c)
        {
            return new { c.ID, c.post_id, c.date, c.content, user = PublicUser(data.users.FirstOrDefault(u => u.ID == c.user_id)) };
        }

        // action=get_game: one game; else a page of games: recommended beside a game (most liked first),
        // featured in a channel (source_post_id), or all (newest first).
        object Games(Request r)
        {
            if (r["action"] == "get_game")
            {
                return Find(data.games, g => g.ID, r["game_id"]) is Game game ? GameData(game, r, true) : NotFound(r);
            }
            IEnumerable<Game> games = r["type"] == "recommended" ? data.games.Where(g => g.ID.ToString() != r["base_game_id"]).OrderByDescending(g => g.likes).ThenBy(g => g.ID)
                : r["type"] == "featured" ? data.games.Where(g => g.channel_id.ToString() == r["source_post_id"]).OrderByDescending(g => g.ID)
                : data.games.OrderByDescending(g => g.ID);
            return new { array = Page(games, r).Select(g => GameData(g, r, false)).ToArray() };
        }

        object Comments(Request r)
        {
            if (!(Find(data.games, g => g.ID, r["game_id"]) is Game game))
            {
                return NotFound(r);
            }
            if (string.IsNullOrWhiteSpace(r["content"]))
            {
                return Error(400, "A comment needs some text.");
            }
            // Without a known user token the comment is anonymous.
            Comment comment = new Comment { ID = data.comments.Count + 1, post_id = game.ID, user_id = UserByToken(r["user_token"])?.ID ?? 0, date = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm"), content = r["content"] };
            data.comments.Add(comment);
            return CommentData(comment);
        }

        // share_game: a signed-in user's scene becomes a published game (ShareGameResponse); the
        // screenshot is kept as its image.
        object Share(Request r)
        {
            User user = UserByToken(r["game_user_token"]);
            if (user == null)
            {
                return Error(403, "Please log in to share a game.");
            }
            if (string.IsNullOrEmpty(r["game_title"]) || string.IsNullOrEmpty(r["game_scene_data"]))
            {
                return Error(400, "A game needs a title and a scene.");
            }
            Game game = new Game { ID = data.games.Max(g => g.ID) + 1, author_id = user.ID, title = r["game_title"], description = r["game_description"] ?? "", date = DateTime.UtcNow.ToString("yyyy-MM-dd"), scene_data = r["game_scene_data"] };
            game.image = r.Files.TryGetValue("game_screenshot", out byte[] screenshot) ? Upload(screenshot) : 0;
            data.games.Add(game);
            return new { game.ID, permalink = "https://" + r.Host + "/games/" + game.ID };
        }

        int Upload(byte[] file)
        {
            int id = data.uploads.Count + 1;
            data.uploads[id] = file;
            return id;
        }

        object Elements(IEnumerable<Element> elements, Request r)
        {
            return new { game_elements = Page(elements.OrderBy(e => e.ID), r).Select(e => new { e.ID, e.title, e.slug, icon = Images(""), e.category_slugs }).ToArray() };
        }

        // An asset bundle is built for each X_ item class of the program (slug x_knight for X_Knight; the
        // prefab in it is the engine stand-in's placeholder of that class): its bytes name the class. Any
        // other slug is unknown.
        object Bundle(Request r)
        {
            if (assetClasses == null)
            {
                assetClasses = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(Types)
                    .Where(t => t.Name.StartsWith("X_", StringComparison.Ordinal) && IsItem(t)).Select(t => t.Name), StringComparer.OrdinalIgnoreCase);
            }
            string slug = r.Path.Substring(r.Path.LastIndexOf('/') + 1);
            return assetClasses.TryGetValue(slug, out string name) ? Encoding.UTF8.GetBytes("UnityFS " + name) : (object)NotFound(r);
        }

        static IEnumerable<Type> Types(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        static bool IsItem(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                if (t.Name == "X_Item")
                {
                    return true;
                }
            }
            return false;
        }
    }
}
