/*
 * Serializable channel records, each with an ID, display name, description and cover and profile
 * picture sizes, plus a wrapper that holds an array of them.
 */
using System;

namespace Talnovo.Data {
    [Serializable]
    public class ChannelData {
        public int                   ID;
        public string                display_name;
        public string                description;
        public ImageAttachmentSizes  cover_picture;
        public ImageAttachmentSizes  profile_picture;
    }

    [Serializable]
    public class ChannelDataWrapper {
        public ChannelData[]  array;
    }
}
