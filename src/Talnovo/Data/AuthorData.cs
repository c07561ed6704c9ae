using System;

namespace Talnovo.Data {
    /// <summary>
    /// Author of a published game as the creator api sends it.
    /// </summary>
    [Serializable]
    public class AuthorData {
        public int     ID;
        public string  nickname;
        public string  profile_picture;
        public int     games_count;
    }
}
