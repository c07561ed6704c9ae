// Stand-in for the engine's web transport (UnityEngine.Networking): real HTTP handed on to HttpClient.
// Requests for the hosts the scripts name go to the stand-in server that the setting GAME_SERVER_URL
// names (it must be on this machine), keeping path and query and telling the original host in the
// X-Original-Host header; with no server named they fail as the engine fails on an unknown host. Other
// hosts fail the same way, loopback addresses are asked directly, file:// URLs read local files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    internal sealed class WebResponse
    {
        internal long code;
        internal string status;
        internal string error;
        internal byte[] data = new byte[0];
        internal string charset;
        internal Dictionary<string, string> headers;
    }

    internal static class WebTransport
    {
        internal const string ServerSetting = "GAME_SERVER_URL";
        internal const string OriginalHostHeader = "X-Original-Host";
        internal const string CannotResolve = "Cannot resolve destination host";
        internal const string CannotConnect = "Cannot connect to destination host";
        internal const string Aborted = "Request aborted";
        internal const string TimedOut = "Request timeout";
        const int RedirectLimit = 32;

        // Every host that an http/https URL in the game's scripts names: these are the game's servers,
        // all of which the stand-in server answers for.
        internal static readonly HashSet<string> scriptHosts = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "live.example", "staging.example", "login-service.example", "talnovo.example",
            "bundles.talnovo.example", "bundles.example", "www.gameportal.example", "staging.gameportal.example",
            "scenes.example", "stage.scenes.example", "accounts.example", "stage.accounts.example",
            "service.example", "stage.service.example", "game-backend.example", "gamestudio.example",
            "rednoseday.org", "discord.gg"
        };

        static readonly HttpClient client = new HttpClient(new SocketsHttpHandler
        {
            UseProxy = false,
            UseCookies = false,
            AllowAutoRedirect = false,
            AutomaticDecompression = DecompressionMethods.All
        });

        // Requests still running.
        static int pending;
        static bool warnedServer;

        // The start program's and tests' hook: waits until no request is running, at most the given
        // time; true when none is left.
        internal static bool WaitForPending(int millisecondsTimeout)
        {
            return SpinWait.SpinUntil(() => Volatile.Read(ref pending) == 0, millisecondsTimeout);
        }

        internal static Task<WebResponse> Send(string method, string url, byte[] body, Dictionary<string, string> headers, CancellationToken token)
        {
            Interlocked.Increment(ref pending);
            Dictionary<string, string> headerCopy = new Dictionary<string, string>(headers, StringComparer.OrdinalIgnoreCase);
            string server = ServerUrl();
            Task<WebResponse> task = Task.Run(async () =>
            {
                try
                {
                    return await SendAsync(method, url, body, headerCopy, server, token);
                }
                catch (OperationCanceledException) when (token.IsCancellationRequested)
                {
                    return Failure(Aborted);
                }
                catch (TaskCanceledException)
                {
                    // A cancellation the script did not ask for comes from HttpClient's own
                    // Timeout, left here at its default of 100 seconds, so a slow request fails as
                    // Request timeout; Unity's requests have no time limit unless timeout is set.
                    return Failure(TimedOut);
                }
                catch (HttpRequestException)
                {
                    // Every HttpRequestException, whatever its cause (a refused connection, a
                    // failed TLS handshake, a broken answer), gives Cannot connect to destination
                    // host, where Unity reports some of these with errors of their own.
                    return Failure(CannotConnect);
                }
                catch (Exception e)
                {
                    return Failure("Unknown Error: " + e.Message);
                }
            });
            // Counted off only once the task has ended, so that WaitForPending means every request is done.
            task.ContinueWith(t => Interlocked.Decrement(ref pending), TaskContinuationOptions.ExecuteSynchronously);
            return task;
        }

        static string ServerUrl()
        {
            string server = Environment.GetEnvironmentVariable(ServerSetting);
            if (string.IsNullOrEmpty(server))
            {
                return null;
            }
            if (!Uri.TryCreate(server, UriKind.Absolute, out Uri uri) || (uri.Scheme != "http" && uri.Scheme != "https") || !IsLoopback(uri))
            {
                if (!warnedServer)
                {
                    warnedServer = true;
                    Debug.LogError(ServerSetting + " must name an http address on this machine (127.0.0.1, localhost); it is ignored: " + server);
                }
                return null;
            }
            return server;
        }

        internal static Uri Parse(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return null;
            }
            if (Uri.TryCreate(url, UriKind.Absolute, out Uri uri))
            {
                return uri;
            }
            return Uri.TryCreate("http://" + url, UriKind.Absolute, out uri) ? uri : null;
        }

        static bool IsLoopback(Uri uri)
        {
            return uri.IsLoopback || (IPAddress.TryParse(uri.Host.Trim('[', ']'), out IPAddress address) && IPAddress.IsLoopback(address));
        }

        static WebResponse Failure(string error)
        {
            return new WebResponse { error = error };
        }

        static async Task<WebResponse> SendAsync(string method, string url, byte[] body, Dictionary<string, string> headers, string server, CancellationToken token)
        {
            Uri uri = Parse(url);
            if (uri == null)
            {
                return Failure("Malformed URL");
            }
            for (int redirects = 0; ; redirects++)
            {
                if (uri.IsFile)
                {
                    return await ReadFile(uri, token);
                }
                if (uri.Scheme != "http" && uri.Scheme != "https")
                {
                    return Failure("Unsupported Protocol");
                }
                Uri target;
                string originalHost = null;
                if (IsLoopback(uri))
                {
                    target = uri;
                }
                else if (scriptHosts.Contains(uri.Host) && server != null)
                {
                    Uri baseUri = new Uri(server);
                    target = new Uri(baseUri.GetLeftPart(UriPartial.Authority) + baseUri.AbsolutePath.TrimEnd('/') + uri.PathAndQuery);
                    originalHost = uri.Host;
                }
                else
                {
                    return Failure(CannotResolve);
                }

                using (HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(method), target))
                {
                    if (body != null)
                    {
                        message.Content = new ByteArrayContent(body);
                    }
                    foreach (KeyValuePair<string, string> header in headers)
                    {
                        if (header.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                        {
                            message.Content?.Headers.TryAddWithoutValidation(header.Key, header.Value);
                        }
                        else
                        {
                            message.Headers.TryAddWithoutValidation(header.Key, header.Value);
                        }
                    }
                    if (originalHost != null)
                    {
                        message.Headers.TryAddWithoutValidation(OriginalHostHeader, originalHost);
                    }
                    using (HttpResponseMessage response = await client.SendAsync(message, token))
                    {
                        int code = (int)response.StatusCode;
                        Uri location = response.Headers.Location;
                        // Once RedirectLimit redirects have been followed, a further 3xx answer is
                        // returned as the result with no error set; Unity instead ends such a
                        // request with the error Redirect limit exceeded.
                        if (code >= 300 && code < 400 && code != 304 && location != null && redirects < RedirectLimit)
                        {
                            // Relative locations are taken from the address the script asked for.
                            uri = location.IsAbsoluteUri ? location : new Uri(uri, location);
                            if (code == 301 || code == 302 || code == 303)
                            {
                                method = method == "HEAD" ? method : "GET";
                                body = null;
                            }
                            continue;
                        }
                        WebResponse result = new WebResponse
                        {
                            code = code,
                            status = response.ReasonPhrase,
                            data = await response.Content.ReadAsByteArrayAsync(token),
                            charset = response.Content.Headers.ContentType?.CharSet,
                            headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
                        };
                        foreach (KeyValuePair<string, IEnumerable<string>> header in response.Headers.Concat(response.Content.Headers))
                        {
                            result.headers[header.Key] = string.Join(", ", header.Value);
                        }
                        return result;
                    }
                }
            }
        }

        static async Task<WebResponse> ReadFile(Uri uri, CancellationToken token)
        {
            string path = uri.LocalPath;
            if (!File.Exists(path))
            {
                return Failure(CannotConnect);
            }
            return new WebResponse
            {
                code = 200,
                status = "OK",
                data = await File.ReadAllBytesAsync(path, token),
                headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            };
        }

        internal static string Decode(byte[] data, string charset)
        {
            if (data == null || data.Length == 0)
            {
                return "";
            }
            Encoding encoding = Encoding.UTF8;
            if (!string.IsNullOrEmpty(charset))
            {
                try
                {
                    encoding = Encoding.GetEncoding(charset.Trim('"'));
                }
                catch (ArgumentException)
                {
                }
            }
            return encoding.GetString(data);
        }
    }
}
