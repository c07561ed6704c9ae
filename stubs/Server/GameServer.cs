// Stand-in for the game's web server (the creator-api, account and bundle addresses the scripts call):
// a plain HTTP server on 127.0.0.1 that keeps what it is sent in memory and answers in the JSON the
// scripts read. An address it does not serve answers 404 with the server's error form.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace GameServerStandIn
{
    public sealed class GameServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly Dictionary<string, Func<Request, object>> routes = new Dictionary<string, Func<Request, object>>();
        readonly object gate = new object();

        // The host the game downloads its asset bundles from.
        const string BundleHost = "bundles.example";

        public string Url { get; }

        GameServer(int port)
        {
            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
        }

        // Starts on the port given, or on a free one.
        public static GameServer Start(int port = 0)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            GameServer server = new GameServer(port);
            server.listener.Start();
            new Thread(server.Serve) { IsBackground = true, Name = "GameServer" }.Start();
            return server;
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    Write(context.Response, 500, new { type = "error", message = e.Message });
                }
            }
        }

        void Answer(HttpListenerContext context)
        {
            Request request = Request.Read(context.Request);
            // Every asset bundle the game names is there; it holds no art (the engine's stand-in gives its asset).
            if (request.Host == BundleHost)
            {
                Write(context.Response, 200, Encoding.UTF8.GetBytes(request.Path));
                return;
            }
            Func<Request, object> route;
            lock (gate)
            {
                route = routes.Where(r => request.Path.EndsWith(r.Key, StringComparison.Ordinal))
                    .OrderByDescending(r => r.Key.Length)
                    .Select(r => r.Value)
                    .FirstOrDefault();
            }
            if (route == null)
            {
                Write(context.Response, 404, new { type = "error", message = "Not found: " + request.Path });
                return;
            }
            object answer;
            lock (gate)
            {
                answer = route(request);
            }
            Write(context.Response, answer is Status s ? s.Code : 200, answer is Status st ? st.Body : answer);
        }

        static void Write(HttpListenerResponse response, int status, object body)
        {
            byte[] bytes = body as byte[] ?? Encoding.UTF8.GetBytes(body as string ?? JsonConvert.SerializeObject(body));
            response.StatusCode = status;
            response.ContentType = body is byte[] ? "application/octet-stream" : "application/json";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        internal void Route(string path, Func<Request, object> handler)
        {
            routes[path] = handler;
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    // A non-200 answer.
    internal sealed class Status
    {
        public int Code;
        public object Body;
    }

    // A request's path, the original host it was meant for, and its form or query fields.
    internal sealed class Request
    {
        public string Path;
        public string Host;
        public string Method;
        public Dictionary<string, string> Fields = new Dictionary<string, string>();

        public string this[string field]
        {
            get { return Fields.TryGetValue(field, out string value) ? value : null; }
        }

        public static Request Read(HttpListenerRequest http)
        {
            Request request = new Request
            {
                Path = http.Url.AbsolutePath.TrimEnd('/'),
                Host = http.Headers["X-Original-Host"] ?? http.Url.Host,
                Method = http.HttpMethod
            };
            foreach (string key in http.QueryString.AllKeys.Where(k => k != null))
            {
                request.Fields[key] = http.QueryString[key];
            }
            if (http.HasEntityBody)
            {
                string body = new StreamReader(http.InputStream, Encoding.UTF8).ReadToEnd();
                string type = http.ContentType ?? "";
                if (type.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase))
                {
                    ReadMultipart(body, type, request.Fields);
                }
                else
                {
                    foreach (string pair in body.Split('&').Where(p => p.Length > 0))
                    {
                        string[] kv = pair.Split(new[] { '=' }, 2);
                        request.Fields[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
                    }
                }
            }
            return request;
        }

        static void ReadMultipart(string body, string contentType, Dictionary<string, string> fields)
        {
            string boundary = "--" + contentType.Split(new[] { "boundary=" }, StringSplitOptions.None)[1].Trim('"');
            foreach (string part in body.Split(new[] { boundary }, StringSplitOptions.None))
            {
                int split = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (split < 0)
                {
                    continue;
                }
                string head = part.Substring(0, split);
                int nameAt = head.IndexOf("name=\"", StringComparison.Ordinal);
                if (nameAt < 0)
                {
                    continue;
                }
                string name = head.Substring(nameAt + 6, head.IndexOf('"', nameAt + 6) - nameAt - 6);
                string value = part.Substring(split + 4);
                fields[name] = value.EndsWith("\r\n", StringComparison.Ordinal) ? value.Substring(0, value.Length - 2) : value;
            }
        }
    }
}
