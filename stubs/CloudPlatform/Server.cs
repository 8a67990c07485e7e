// Replacement for the cloud search platform: an HTTP server on a loopback address that keeps
// organizations, fields, sources, security providers, identities and pushed documents in memory
// and answers the platform, push, search and usage-analytics calls of the plug-in from that state.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CloudPlatform
{
    public class Server
    {
        private readonly HttpListener m_Listener = new HttpListener();
        private readonly Platform m_Platform;
        private readonly Search m_Search;

        public string BaseUri { get; }
        public Store Store { get; } = new Store();
        public bool Verbose { get; set; }

        public Server(string host, int port)
        {
            // The address is plain HTTP on the given host, whereas the real platform is reached
            // over HTTPS.
            BaseUri = $"http://{host}:{port}/";
            m_Listener.Prefixes.Add(BaseUri);
            m_Platform = new Platform(this);
            m_Search = new Search(this);
        }

        public static void Main(string[] args)
        {
            // Arguments: [host] port [organization id ...]; each organization id given starts out provisioned.
            int port;
            bool hostGiven = args.Length > 0 && !int.TryParse(args[0], out port);
            string host = hostGiven ? args[0] : "127.0.0.1";
            port = args.Length > (hostGiven ? 1 : 0) ? int.Parse(args[hostGiven ? 1 : 0]) : 8099;
            var server = new Server(host, port) { Verbose = true };
            foreach (string organizationId in args.Skip(hostGiven ? 2 : 1))
            {
                server.Store.AddOrganization(organizationId, organizationId);
            }
            server.Start();
            Console.WriteLine($"Cloud platform replacement listening on {server.BaseUri} (GET {server.BaseUri}dump prints its state).");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            m_Listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            m_Listener.Close();
        }

        private void Listen()
        {
            while (m_Listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = m_Listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = new Request(context.Request);
            Response response;
            try
            {
                // Requests are served one at a time under the Store lock, so no two calls ever
                // interleave here, unlike the real platform, which handles concurrent calls
                // independently.
                lock (Store)
                {
                    response = Route(request);
                }
            }
            catch (ApiException e)
            {
                response = Response.Error(e.Status, e.ErrorCode, e.Message);
            }
            catch (Exception e)
            {
                response = Response.Error(500, "INTERNAL_ERROR", e.Message);
            }
            if (Verbose)
            {
                Console.WriteLine($"{request.Method} {context.Request.Url.PathAndQuery} -> {response.Status}");
            }
            try
            {
                context.Response.StatusCode = response.Status;
                context.Response.ContentType = "application/json";
                byte[] body = Encoding.UTF8.GetBytes(response.Body ?? "");
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // The caller went away.
            }
        }

        private Response Route(Request request)
        {
            string[] path = request.Segments;
            if (path.Length == 1 && path[0] == "dump")
            {
                return Response.Json(Store.Dump());
            }
            if (path.Length == 2 && path[0] == "files" && request.Method == "PUT")
            {
                Store.Files[path[1]] = request.Bytes;
                return Response.Json(null);
            }
            if (path.Length > 1 && path[0] == "rest" && (path[1] == "search" || path[1] == "ua"))
            {
                return m_Search.Route(request);
            }
            // Only the presence of a bearer key is checked here: any non-empty value reaches the
            // platform calls, while the real platform answers 401 to a key it does not know.
            if (string.IsNullOrEmpty(request.Bearer))
            {
                throw new ApiException(401, "INVALID_TOKEN", "A bearer key is required.");
            }
            return m_Platform.Route(request);
        }

        /// <summary>
        /// Reads a stored upload: plain, gzip or zlib data.
        /// </summary>
        public string ReadFile(string fileId)
        {
            byte[] data;
            if (string.IsNullOrEmpty(fileId) || !Store.Files.TryGetValue(fileId, out data))
            {
                throw new ApiException(404, "FILE_DOES_NOT_EXIST", $"No file '{fileId}' was uploaded.");
            }
            return Decompress(data);
        }

        /// <summary>
        /// Gzip, zlib or raw deflate data is inflated; JSON text is read as it is.
        /// </summary>
        public static string Decompress(byte[] data)
        {
            Stream stream = new MemoryStream(data);
            if (data.Length > 2 && data[0] == 0x1f && data[1] == 0x8b)
            {
                stream = new GZipStream(stream, CompressionMode.Decompress);
            }
            else if (data.Length > 2 && data[0] == 0x78 && (data[0] * 256 + data[1]) % 31 == 0)
            {
                stream.Position = 2;
                stream = new DeflateStream(stream, CompressionMode.Decompress);
            }
            else if (data.Length > 0 && "{[\uFEFF\u00EF \t\r\n".IndexOf((char) data[0]) < 0)
            {
                stream = new DeflateStream(stream, CompressionMode.Decompress);
            }
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }

    public class Request
    {
        public string Method { get; }
        public string[] Segments { get; }
        public Dictionary<string, string> Query { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public byte[] Bytes { get; }
        public string Bearer { get; }
        public string ContentType { get; }

        public Request(HttpListenerRequest request)
        {
            Method = request.HttpMethod;
            Segments = request.Url.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
            var query = HttpUtility.ParseQueryString(request.Url.Query);
            foreach (string key in query.AllKeys.Where(key => key != null))
            {
                Query[key] = query[key];
            }
            using (var memory = new MemoryStream())
            {
                request.InputStream.CopyTo(memory);
                Bytes = memory.ToArray();
            }
            string authorization = request.Headers["Authorization"] ?? "";
            Bearer = authorization.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? authorization.Substring(7).Trim() : null;
            ContentType = request.ContentType ?? "";
        }

        public string Text => Encoding.UTF8.GetString(Bytes);

        public JToken Json => Bytes.Length == 0 ? null : JToken.Parse(Text);

        public string Get(string name, string defaultValue = null)
        {
            string value;
            return Query.TryGetValue(name, out value) ? value : defaultValue;
        }

        public long GetLong(string name, long defaultValue)
        {
            long value;
            return long.TryParse(Get(name), out value) ? value : defaultValue;
        }
    }

    public class Response
    {
        public int Status { get; set; }
        public string Body { get; set; }

        public static Response Json(object value, int status = 200)
        {
            return new Response { Status = value == null && status == 200 ? 204 : status, Body = value == null ? "" : JsonConvert.SerializeObject(value) };
        }

        public static Response Error(int status, string errorCode, string message)
        {
            return Json(new JObject { ["errorCode"] = errorCode, ["message"] = message }, status);
        }
    }

    public class ApiException : Exception
    {
        public int Status { get; }
        public string ErrorCode { get; }

        public ApiException(int status, string errorCode, string message) : base(message)
        {
            Status = status;
            ErrorCode = errorCode;
        }
    }
}
