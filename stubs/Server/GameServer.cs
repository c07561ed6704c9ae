// Stand-in for the game's web server (the creator-api, account and bundle addresses the scripts call):
// a plain HTTP server on 127.0.0.1 that keeps what it is sent in memory and answers in the JSON the
// scripts read (the addresses are in Routes.cs). An address it does not serve answers 404 with the
// server's error form.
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
    public sealed partial class GameServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly Dictionary<string, Func<Request, object>> routes = new Dictionary<string, Func<Request, object>>();

        public string Url { get; }

        GameServer(int port)
        {
            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
        }

        // Starts on a free port.
        public static GameServer Start()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            GameServer server = new GameServer(port);
            server.Routes();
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
                    Write(context.Response, Answer(Request.Read(context.Request)));
                }
                catch (Exception e)
                {
                    Write(context.Response, Error(500, e.Message));
                }
            }
        }

        // The one serving thread answers the requests one at a time: by the address's end, or for a host
        // of its own (bundles.*) by the host's first name.
        object Answer(Request request)
        {
            Func<Request, object> route = routes.Where(r => request.Path.EndsWith(r.Key, StringComparison.Ordinal) || request.Host.StartsWith(r.Key.TrimStart('/') + ".", StringComparison.Ordinal))
                .OrderByDescending(r => r.Key.Length)
                .Select(r => r.Value)
                .FirstOrDefault();
            return route == null ? NotFound(request) : route(request);
        }

        static void Write(HttpListenerResponse response, object answer)
        {
            Status status = answer as Status;
            object body = status == null ? answer : status.Body;
            byte[] bytes = body as byte[] ?? Encoding.UTF8.GetBytes(body as string ?? JsonConvert.SerializeObject(body));
            response.StatusCode = status == null ? 200 : status.Code;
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

    // A request's path, the original host it was meant for, and its form or query fields (a file field
    // also as bytes).
    internal sealed class Request
    {
        public string Path;
        public string Host;
        public Dictionary<string, string> Fields = new Dictionary<string, string>();
        public Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();

        public string this[string field]
        {
            get { return Fields.TryGetValue(field, out string value) ? value : null; }
        }

        public static Request Read(HttpListenerRequest http)
        {
            Request request = new Request
            {
                Path = http.Url.AbsolutePath.TrimEnd('/'),
                Host = http.Headers["X-Original-Host"] ?? http.Url.Host
            };
            foreach (string key in http.QueryString.AllKeys.Where(k => k != null))
            {
                request.Fields[key] = http.QueryString[key];
            }
            if (http.HasEntityBody)
            {
                MemoryStream bytes = new MemoryStream();
                http.InputStream.CopyTo(bytes);
                string type = http.ContentType ?? "";
                if (type.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase))
                {
                    // Read byte for byte (Latin-1), so that files keep their bytes.
                    ReadMultipart(Encoding.Latin1.GetString(bytes.ToArray()), type, request);
                }
                else
                {
                    foreach (string pair in Encoding.UTF8.GetString(bytes.ToArray()).Split('&').Where(p => p.Length > 0))
                    {
                        string[] kv = pair.Split(new[] { '=' }, 2);
                        request.Fields[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
                    }
                }
            }
            return request;
        }

        static void ReadMultipart(string body, string contentType, Request request)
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
                byte[] data = Encoding.Latin1.GetBytes(value.EndsWith("\r\n", StringComparison.Ordinal) ? value.Substring(0, value.Length - 2) : value);
                request.Fields[name] = Encoding.UTF8.GetString(data);
                if (head.Contains("filename=\""))
                {
                    request.Files[name] = data;
                }
            }
        }
    }
}
