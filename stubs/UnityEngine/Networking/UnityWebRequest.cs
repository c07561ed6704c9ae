// Stand-in for the engine's UnityWebRequest (UnityEngine.Networking): the request runs on a task
// through the stand-in's web transport; a coroutine that yields SendWebRequest() resumes once it ended.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        internal readonly string url;
        internal readonly string method;
        internal byte[] uploadData;
        readonly Dictionary<string, string> requestHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        DownloadHandler handler;
        Task<WebResponse> task;
        bool finished;

        internal UnityWebRequest(string url, string method, DownloadHandler downloadHandler)
        {
            this.url = url;
            this.method = method;
            this.downloadHandler = downloadHandler;
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, "GET", new DownloadHandlerBuffer());
        }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            UnityWebRequest request = new UnityWebRequest(uri, "POST", new DownloadHandlerBuffer());
            request.uploadData = formData.data;
            foreach (KeyValuePair<string, string> header in formData.headers)
            {
                request.SetRequestHeader(header.Key, header.Value);
            }
            return request;
        }

        public static UnityWebRequest GetAssetBundle(string uri, uint version, uint crc)
        {
            // The crc argument is dropped here, so no bundle is checked against it; Unity checks
            // the downloaded bundle against a nonzero crc and fails the request on a mismatch.
            return new UnityWebRequest(uri, "GET", new DownloadHandlerAssetBundle(uri, (int)version));
        }

        /// <summary>
        /// Nothing in this stub reads this value, so every request is sent the same way whatever it
        /// holds; in Unity it chooses chunked transfer encoding for the upload.
        /// </summary>
        public bool chunkedTransfer { get; set; }

        public DownloadHandler downloadHandler
        {
            get { return handler; }
            set
            {
                handler = value;
                if (value != null)
                {
                    value.request = this;
                }
            }
        }

        // The answer, once the request ended; null before. The handler learns of the end here, on the
        // player's thread.
        internal WebResponse response
        {
            get
            {
                if (task == null || !task.IsCompleted)
                {
                    return null;
                }
                if (!finished)
                {
                    finished = true;
                    handler?.Finished();
                }
                return task.Result;
            }
        }

        internal bool isDone
        {
            get { return response != null; }
        }

        public bool isNetworkError
        {
            get { return response?.error != null; }
        }

        public bool isHttpError
        {
            get { return response != null && response.error == null && response.code >= 400; }
        }

        public string error
        {
            get
            {
                WebResponse r = response;
                if (r == null)
                {
                    return null;
                }
                if (r.error != null)
                {
                    return r.error;
                }
                return r.code >= 400 ? "HTTP/1.1 " + r.code + " " + r.status : null;
            }
        }

        public void SetRequestHeader(string name, string value)
        {
            requestHeaders[name] = value;
        }

        public Dictionary<string, string> GetResponseHeaders()
        {
            return response?.headers;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (task == null && handler is DownloadHandlerAssetBundle bundle && bundle.cached)
            {
                task = Task.FromResult(new WebResponse { code = 200, status = "OK", headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) });
            }
            if (task == null)
            {
                task = WebTransport.Send(method, url, uploadData, requestHeaders, cancel.Token);
            }
            return new UnityWebRequestAsyncOperation(this);
        }

        // A request still running is aborted.
        public void Abort()
        {
            if (task != null && !task.IsCompleted)
            {
                cancel.Cancel();
            }
        }

        public void Dispose()
        {
            // This only aborts a request that is still running: the download handler is not
            // disposed and the answer stays readable, whereas Unity by default disposes the
            // download handler along with the request.
            Abort();
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest webRequest)
        {
            done = () => webRequest.isDone;
        }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri)
        {
            return new UnityWebRequest(uri, "GET", new DownloadHandlerTexture());
        }
    }
}
