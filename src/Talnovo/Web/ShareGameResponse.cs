namespace Talnovo.Web
{
    using System;

    /// <summary>
    /// Answer of the share service: the new game's post ID (0 when the upload failed) and its
    /// permalink.
    /// </summary>
    [Serializable]
    public class ShareGameResponse
    {
        public int ID;
        public string permalink;
    }
}
