/*
 * Serializable records of published games: GameData holds one game's identity, text, counters and
 * image sizes, with its author and comments nested inside, and GameDataWrapper carries several
 * games as one object.
 */
using System;
using Talnovo.DialogueSystem;

namespace Talnovo.Data {
    [Serializable]
    public class GameData {
        public int                   ID;
        public string                scene_data;
        public AuthorData            author;
        public string                title;
        public string                description;
        public int                   likes;
        public int                   plays;
        public int                   highscore;
        public int                   author_id;
        public ImageAttachmentSizes  image_attachment_sizes;
        public string                date;
        public string                title_truncated;
        public CommentData[]         comments;
        public string                permalink;
    }

    [Serializable]
    public class GameDataWrapper {
        public GameData[]  array;

        /// <summary>
        /// The constructor stores the given array reference as it is, so passing null leaves array
        /// null.
        /// </summary>
        public GameDataWrapper(GameData[] array) => this.array = array;
    }
}
