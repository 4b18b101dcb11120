// Stand-in for the cross-promotion ad service: a plain local HTTP server on 127.0.0.1 that answers
// /ad.php with {"url": <a store link>, "data": <base64 of a blank 200 x 100 PNG>}. The game's ad host
// is pointed at it through the WWW stand-in's setting (STANDIN_HOSTS or WWW.HostMap). Tests start it
// in-process; serve.cs runs it from the command line.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.StandIn
{
    public sealed class AdServer : IDisposable
    {
        /// <summary>The store link that every reply carries.</summary>
        public const string Link = "market://details?id=com.sample.otherapp";
        public const int Width = 200, Height = 100;

        readonly HttpListener listener = new HttpListener();
        readonly string reply = "{\"url\": \"" + Link + "\", \"data\": \"" + Convert.ToBase64String(new Texture2D(Width, Height).EncodeToPNG()) + "\"}";
        /// <summary>Base address, e.g. http://127.0.0.1:8090.</summary>
        public string Url { get; }
        /// <summary>The query string of each /ad.php request received.</summary>
        public readonly List<string> Queries = new List<string>();

        /// <summary>Starts listening on the port (0: any free port).</summary>
        public AdServer(int port = 0)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Url = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            Task.Run(Serve);
        }

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                byte[] body = new byte[0];
                if (ctx.Request.Url.AbsolutePath == "/ad.php")
                {
                    lock (Queries) Queries.Add(ctx.Request.Url.Query.TrimStart('?'));
                    Console.WriteLine("ad server: " + ctx.Request.Url.PathAndQuery);
                    body = Encoding.UTF8.GetBytes(reply);
                    ctx.Response.ContentType = "application/json";
                }
                else ctx.Response.StatusCode = 404;
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
        }

        public void Dispose() { if (listener.IsListening) listener.Close(); }
    }
}
