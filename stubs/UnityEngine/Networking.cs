// Stand-in for Unity's WWW and the download behind it (UnityEngine.Networking): a fetch with
// HttpClient started at once on a pool thread; file:// URLs and paths read the file at once. The game
// polls the finished task (isDone, keepWaiting) from the loop's thread; no game object is touched
// off it. There is no network here, so a web fetch fails with an error as in Unity.
using System;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    internal static class Fetch
    {
        static readonly HttpClient client = new HttpClient();

        /// <summary>The body and, when the fetch failed, Unity's error text.</summary>
        internal static Task<(byte[] data, string error)> Start(string url, CancellationToken token = default)
        {
            // A file is read at once, so that a run does not depend on a pool thread's timing.
            try { if (new Uri(url).IsFile) return Task.FromResult((File.ReadAllBytes(new Uri(url).LocalPath), (string)null)); }
            catch (Exception e) { return Task.FromResult((Array.Empty<byte>(), e.Message)); }
            return Task.Run(() => Web(url, token));
        }

        static async Task<(byte[] data, string error)> Web(string url, CancellationToken token)
        {
            try
            {
                var uri = new Uri(url);
                using var response = await client.GetAsync(uri, token);
                var data = await response.Content.ReadAsByteArrayAsync(token);
                return (data, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
            }
            catch (HttpRequestException e) when (e.InnerException is SocketException s
                && (s.SocketErrorCode == SocketError.HostNotFound || s.SocketErrorCode == SocketError.TryAgain))
            {
                return (Array.Empty<byte>(), "Cannot resolve destination host");
            }
            catch (Exception e) { return (Array.Empty<byte>(), e.Message); }
        }
    }
}

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        readonly Task<(byte[] data, string error)> fetch;
        public WWW(string url) { fetch = Networking.Fetch.Start(url, cancel.Token); }

        public bool isDone => fetch.IsCompleted;
        public override bool keepWaiting => !isDone;
        public string error => isDone ? fetch.Result.error : null;
        byte[] bytes => isDone ? fetch.Result.data : Array.Empty<byte>();
        public string text => Encoding.UTF8.GetString(bytes);
        /// <summary>A new texture from the downloaded image on each call; null when it is not one.</summary>
        public Texture2D texture
        {
            get { var t = new Texture2D(2, 2); return t.LoadImage(bytes) ? t : null; }
        }
        /// <summary>A silent clip; its length comes from a WAV file's header ("data" size over byte rate).</summary>
        public AudioClip GetAudioClip()
        {
            var b = bytes;
            var clip = new AudioClip();
            if (b.Length < 44 || Encoding.ASCII.GetString(b, 0, 4) != "RIFF") return clip;
            int rate = BitConverter.ToInt32(b, 28);
            for (int i = 12; i + 8 <= b.Length && rate > 0; i += 8 + BitConverter.ToInt32(b, i + 4))
                if (Encoding.ASCII.GetString(b, i, 4) == "data") { clip.length = (float)BitConverter.ToInt32(b, i + 4) / rate; break; }
            return clip;
        }
        public void Dispose() => cancel.Cancel();
    }
}
