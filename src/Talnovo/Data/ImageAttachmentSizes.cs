using System;

namespace Talnovo.Data {
    /// <summary>
    /// Container for different sized image attachments.
    /// </summary>
    [Serializable]
    public class ImageAttachmentSizes {
        /// <summary>
        /// Each size is a separate string; none is derived from another.
        /// </summary>
        public string  thumbnail;
        public string  medium;
        public string  large;
    }
}
