// Stand-in for the Unity engine: WWW over real HTTP (HttpClient) and file:// or a local path (the file's bytes).
// The frame loop waits for pending downloads at the start of each frame, so a download finishes within one frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        static readonly List<WWW> pending = new List<WWW>();
        readonly Task task;
        readonly int startFrame = Engine.frameCount;
        byte[] data = new byte[0];
        string err;

        public WWW(string url)
        {
            this.url = url;
            task = Task.Run(() => Fetch(url));
            lock (pending) pending.Add(this);
        }

        async Task Fetch(string u)
        {
            try
            {
                if (Path.IsPathRooted(u) && File.Exists(u)) { data = File.ReadAllBytes(u); return; } // e.g. streamingAssetsPath + file
                if (u.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    var path = Uri.UnescapeDataString(u.Substring("file://".Length));
                    if (File.Exists(path)) data = File.ReadAllBytes(path);
                    else err = "Couldn't open file " + path;
                    return;
                }
                using (var resp = await http.GetAsync(u).ConfigureAwait(false))
                {
                    data = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!resp.IsSuccessStatusCode) err = $"{(int)resp.StatusCode} {resp.ReasonPhrase}";
                }
            }
            catch (Exception e) { err = e is TaskCanceledException ? "Request timeout" : "Cannot connect to destination host: " + e.Message; data = new byte[0]; }
        }

        /// <summary>Blocks until every download started so far has finished (called by the frame loop).</summary>
        internal static void WaitPending()
        {
            WWW[] all;
            lock (pending) { all = pending.ToArray(); pending.Clear(); }
            foreach (var w in all) w.Wait();
        }

        void Wait() { try { task.Wait(TimeSpan.FromSeconds(60)); } catch (AggregateException) { } }

        internal static string DecodeText(byte[] b)
        {
            int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
            return Encoding.UTF8.GetString(b, skip, b.Length - skip);
        }

        public string url { get; }
        public bool isDone => task.IsCompleted && Engine.frameCount > startFrame; // as in Unity: not within the frame that started it
        public float progress => isDone ? 1f : 0f;
        public string error => isDone ? err : null; // as in Unity: no error before the download is done (callers poll it with isDone)
        public byte[] bytes { get { Wait(); return data; } }
        public string text => DecodeText(bytes);
        public int size => bytes.Length;
        public int bytesDownloaded => isDone ? data.Length : 0;
        public Texture2D texture => new Texture2D { name = Path.GetFileName(url) };
        public AssetBundle assetBundle
        {
            get
            {
                var ab = error == null ? AssetBundle.FromBytes(data, Path.GetFileName(url)) : null;
                if (ab == null) Debug.LogError($"The AssetBundle '{url}' can't be loaded because it was not built with the right version or build target.");
                return ab;
            }
        }
        public void Dispose() { }
    }
}
