// Stand-in for Unity's WWW: file:// reads now; http(s) fails with an error (phase 2: a real GET).
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        public string url;
        public byte[] bytes;
        public string error { get; private set; }
        public bool isDone { get; private set; }

        public WWW(string url)
        {
            this.url = url;
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) bytes = File.ReadAllBytes(new Uri(url).LocalPath);
                else error = "Cannot resolve destination host";
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            isDone = true;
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
