/*
 * Serializable gallery entries: each pairs an image set and titles with an action described by a
 * type string, slug, id and url, and the wrapper holds many of them under array.
 */
using System;
using Talnovo.DialogueSystem;

namespace Talnovo.Data {
    [Serializable]
    public class HeroGalleryData {
        public int                   ID;
        public string                type;
        public ImageAttachmentSizes  image;
        public string                title;
        public string                subtitle;
        public string                action;
        public string                slug;
        public int                   action_id;
        public string                action_url;
    }

    [Serializable]
    public class HeroGalleryDataWrapper {
        public HeroGalleryData[]  array;
    }
}
