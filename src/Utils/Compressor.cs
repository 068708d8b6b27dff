/*
 * Turns a string into GZip-compressed UTF-8 bytes and back. Compress produces the bytes
 * SaveManager writes to disk, and UnCompress reverses it.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Game.Utils
{
    /// <summary>
    /// Save data as GZip of UTF-8 text.
    /// </summary>
    public static class Compressor
    {
        public static byte[] Compress(string text)
        {
            using (MemoryStream output = new MemoryStream())
            {
                // The GZip stream must be disposed before output.ToArray, because disposing writes
                // the final block and footer. Reading output inside this block would give
                // truncated data.
                using (GZipStream gzip = new GZipStream(output, CompressionMode.Compress))
                {
                    // A null text throws from GetBytes.
                    byte[] bytes = Encoding.UTF8.GetBytes(text);
                    gzip.Write(bytes, 0, bytes.Length);
                }
                return output.ToArray();
            }
        }

        // Returns null for null, empty or damaged data rather than throwing.
        public static string UnCompress(byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return null;
            }
            try
            {
                // Disposing the GZipStream also closes the MemoryStream it wraps.
                using (GZipStream gzip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
                using (MemoryStream output = new MemoryStream())
                {
                    gzip.CopyTo(output);
                    return Encoding.UTF8.GetString(output.ToArray());
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
