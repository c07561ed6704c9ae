// Stand-in for the engine's WWW (UnityEngine): the older download object, run on a UnityWebRequest; a
// coroutine that yields it resumes once it ended.
using System;

using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest request;

        public WWW(string url)
            : this(UnityWebRequest.Get(url))
        {
        }

        public WWW(string url, WWWForm form)
            : this(UnityWebRequest.Post(url, form))
        {
        }

        WWW(UnityWebRequest request)
        {
            this.request = request;
            request.SendWebRequest();
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(UnityWebRequest.GetAssetBundle(url, (uint)version, 0));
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

        // The bundle of a LoadFromCacheOrDownload, once it ended.
        public AssetBundle assetBundle
        {
            get { return (request.downloadHandler as DownloadHandlerAssetBundle)?.assetBundle; }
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
