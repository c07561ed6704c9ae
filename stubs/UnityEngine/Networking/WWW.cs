// Stand-in for the engine's WWW (UnityEngine): the older download object, run on a UnityWebRequest; a
// coroutine that yields it resumes once it ended.
using System;

using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest request;
        readonly string url;
        AssetBundle bundle;

        public WWW(string url)
            : this(url, UnityWebRequest.Get(url))
        {
        }

        public WWW(string url, WWWForm form)
            : this(url, UnityWebRequest.Post(url, form))
        {
        }

        WWW(string url, UnityWebRequest request)
        {
            this.url = url;
            this.request = request;
            request.SendWebRequest();
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url, UnityWebRequest.GetAssetBundle(url, (uint)version, 0));
        }


        internal bool isDone
        {
            get { return request.isDone; }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public string error
        {
            get
            {
                if (!request.isDone)
                {
                    return null;
                }
                if (request.isNetworkError)
                {
                    return request.error;
                }
                return request.isHttpError ? request.response.code + " " + request.response.status : null;
            }
        }

        public string text
        {
            get { return isDone ? request.downloadHandler.text : ""; }
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (request.downloadHandler is DownloadHandlerAssetBundle handler)
                {
                    return handler.assetBundle;
                }
                if (bundle == null && isDone && request.downloadHandler.succeeded)
                {
                    bundle = DownloadHandlerAssetBundle.Named(url);
                }
                return bundle;
            }
        }

        public void LoadImageIntoTexture(Texture2D texture)
        {
            if (isDone && request.downloadHandler.succeeded)
            {
                texture.LoadImage(request.downloadHandler.data);
            }
        }

        public void Dispose()
        {
            request.Dispose();
        }
    }
}
