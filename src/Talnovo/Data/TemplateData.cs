/*
 * Serializable template description whose content stays a single JSON string and whose cover image
 * comes in five named sizes.
 */
using System;
using Talnovo.DialogueSystem;

namespace Talnovo.Data {
    [Serializable]
    public class TemplateData {
        public int     ID;
        public string  slug;
        public string  title;
        public string  description;

        /// <summary>
        /// The template content is kept as raw text rather than as structured fields.
        /// </summary>
        public string  json_template_data;

        public Cover   cover;

        [Serializable]
        public class Cover {
            public string  thumbnail;
            public string  medium;
            public string  large;
            public string  widescreen;
            public string  cinema;
        }
    }
}
