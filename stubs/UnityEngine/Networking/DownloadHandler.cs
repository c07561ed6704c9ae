// Stand-in for the engine's download handlers (UnityEngine.Networking): what a request received, as
// bytes and text, as a texture (decoded when first asked for) or as an asset bundle named after the
// last segment of the address.
using System;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal UnityWebRequest request;

        internal WebResponse response
        {
            get { return request?.response; }
        }

        public bool isDone
        {
            get { return response != null; }
        }

        public byte[] data
        {
            get { return response?.data ?? new byte[0]; }
        }

        public string text
        {
            get
            {
                WebResponse r = response;
                return r == null ? "" : WebTransport.Decode(r.data, r.charset);
            }
        }

        // Called once, on the player's thread, when the request has ended.
        internal virtual void Finished()
        {
        }

        // A finished request that the server answered without an error status.
        internal bool succeeded
        {
            get { return response != null && response.error == null && response.code < 400; }
        }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        Texture2D decoded;

        internal DownloadHandlerTexture()
        {
        }

        public Texture2D texture
        {
            get
            {
                if (decoded == null && succeeded && response.data.Length > 0)
                {
                    decoded = new Texture2D(2, 2);
                    decoded.LoadImage(response.data);
                }
                return decoded;
            }
        }

        public static Texture2D GetContent(UnityWebRequest www)
        {
            // The engine's rule: only a finished, successful request of this handler's kind.
            if (www == null)
            {
                throw new NullReferenceException("Cannot get content from a null UnityWebRequest object");
            }
            if (!www.isDone)
            {
                throw new InvalidOperationException("Cannot get content from an unfinished UnityWebRequest object");
            }
            if (www.isNetworkError || www.isHttpError)
            {
                throw new InvalidOperationException(www.error);
            }
            if (!(www.downloadHandler is DownloadHandlerTexture handler))
            {
                throw new InvalidOperationException("Cannot get content from a UnityWebRequest without a " + nameof(DownloadHandlerTexture));
            }
            return handler.texture;
        }
    }

    public sealed class DownloadHandlerAssetBundle : DownloadHandler
    {
        readonly string url;
        readonly int version;
        AssetBundle bundle;

        internal DownloadHandlerAssetBundle(string url, int version)
        {
            this.url = url;
            this.version = version;
        }

        // A bundle of this version is in the cache: it is served from there without a download.
        internal bool cached
        {
            get { return Caching.IsVersionCached(url, version); }
        }

        internal override void Finished()
        {
            if (succeeded)
            {
                Caching.Store(url, version);
            }
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && succeeded)
                {
                    // A bundle holds no art here: it is known by its name, the last segment of its address.
                    Uri uri = WebTransport.Parse(url);
                    string path = uri != null ? Uri.UnescapeDataString(uri.AbsolutePath) : url ?? "";
                    string name = path.TrimEnd('/');
                    bundle = new AssetBundle(name.Substring(name.LastIndexOf('/') + 1));
                }
                return bundle;
            }
        }
    }
}
