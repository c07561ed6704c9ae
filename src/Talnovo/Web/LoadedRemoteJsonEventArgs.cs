namespace Talnovo.Web
{
    using System;

    /// <summary>
    /// Result of one RemoteJsonLoader request: whether it succeeded and the deserialized object; the
    /// error and the raw text it is given are not kept, since no listener reads them.
    /// </summary>
    public class LoadedRemoteJsonEventArgs : EventArgs
    {
        public LoadedRemoteJsonEventArgs(bool successful, string error, object deserializedObject, string rawText)
        {
            Successful = successful;
            DeserializedObject = deserializedObject;
        }

        public bool Successful { get; }
        public object DeserializedObject { get; }
    }
}
