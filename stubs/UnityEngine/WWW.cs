// Stand-in for UnityEngine.WWW: a real HTTP GET through HttpClient. A setting (the environment
// variable STANDIN_HOSTS, "host=http://127.0.0.1:port;...", or WWW.HostMap) points a host that the
// game names at a server on this machine.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        /// <summary>Host name (as the game writes it) to the base address that serves it here.</summary>
        public static readonly Dictionary<string, string> HostMap = new Dictionary<string, string>();
        readonly Task task;
        byte[] data;
        string err;

        public WWW(string url)
        {
            this.url = url;
            string target = Redirect(url);
            task = Task.Run(async () =>
            {
                try
                {
                    using HttpResponseMessage r = await client.GetAsync(target);
                    data = await r.Content.ReadAsByteArrayAsync();
                    if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
                catch (Exception e) { err = e.InnerException?.Message ?? e.Message; }
            });
        }

        static string Redirect(string url)
        {
            var uri = new Uri(url);
            string env = Environment.GetEnvironmentVariable("STANDIN_HOSTS") ?? "";
            foreach (string pair in env.Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = pair.Split('=', 2);
                if (kv.Length == 2 && kv[0].Trim() == uri.Host) return kv[1].Trim().TrimEnd('/') + uri.PathAndQuery;
            }
            return HostMap.TryGetValue(uri.Host, out string b) ? b.TrimEnd('/') + uri.PathAndQuery : url;
        }

        public string url { get; }
        public bool isDone => task.IsCompleted;
        public override bool keepWaiting => !isDone;
        public string error { get { task.Wait(); return err; } }
        public byte[] bytes { get { task.Wait(); return data ?? new byte[0]; } }
        public string text => System.Text.Encoding.UTF8.GetString(bytes);
        public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
        /// <summary>
        /// Dispose does nothing in this stub, so a request still under way keeps running and its
        /// result is still stored; in Unity, Dispose aborts a download in progress and frees the
        /// object.
        /// </summary>
        public void Dispose() { }

        public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? "").Replace("%20", "+");
    }
}
