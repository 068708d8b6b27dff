// Stand-in for Unity's WWW: file:// reads at once; anything else is a real HTTP GET on a worker (10 s timeout).
// baseAddress, set by the host, takes the place of every requested URL's scheme and host (the path stays), so a
// server the game names is asked at this machine (stubs/web/ holds the promotion server's stand-in).
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        public string url;
        public static string baseAddress;
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public byte[] bytes;
        public string error { get; private set; }
        volatile bool done;
        public bool isDone => done;

        public WWW(string url)
        {
            this.url = url;
            if (baseAddress != null) url = baseAddress.TrimEnd('/') + new Uri(url).AbsolutePath;
            _ = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? Load(url) : Task.Run(() => Load(url));
        }
        async Task Load(string url)
        {
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) bytes = File.ReadAllBytes(new Uri(url).LocalPath);
                else
                {
                    using HttpResponseMessage r = await http.GetAsync(url);
                    bytes = await r.Content.ReadAsByteArrayAsync();
                    if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            done = true;
        }

        public override bool keepWaiting => !isDone;
        public string text => bytes == null ? "" : Encoding.UTF8.GetString(bytes);
        // Only the size is read: from a PNG header, else Unity's 8x8 error texture.
        public Texture2D texture => bytes != null && bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G'
            ? new Texture2D(BigEndian(16), BigEndian(20)) : new Texture2D(8, 8);
        int BigEndian(int i) => bytes[i] << 24 | bytes[i + 1] << 16 | bytes[i + 2] << 8 | bytes[i + 3];
        public void Dispose() { }
    }
}

namespace UnityEngine.Networking
{
    // Present only because a caller imports the namespace.
    internal static class Unused { }
}
