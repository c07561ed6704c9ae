namespace Talnovo.Web
{
    using System;

    /// <summary>
    /// Result of one RemoteJsonLoader request: the deserialized object when it succeeded, the error
    /// otherwise, and the raw text the server sent in both cases.
    /// </summary>
    public class LoadedRemoteJsonEventArgs : EventArgs
    {
        public LoadedRemoteJsonEventArgs(bool successful, string error, object deserializedObject, string rawText)
        {
            Successful = successful;
            Error = error;
            DeserializedObject = deserializedObject;
            RawText = rawText;
        }

        public bool Successful { get; }
        public string Error { get; }
        public object DeserializedObject { get; }
        public string RawText { get; }
    }
}
