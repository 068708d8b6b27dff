// Stand-in for Unity's AssetBundle, its async requests and TextAsset: a bundle is a folder under streamingAssetsPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public byte[] bytes;
        public string text => Encoding.UTF8.GetString(bytes);
        public TextAsset(string text) { bytes = Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] bytes) { this.bytes = bytes; }
    }

    // Done on the frame after it was made.
    public class AsyncOperation : YieldInstruction
    {
        readonly int frame = Time.frameCount + 1;
        public bool isDone => Time.frameCount >= frame;
        /// <summary>
        /// Progress is only ever 0 or 1 in this stub, while Unity's can report values in between
        /// during a load.
        /// </summary>
        public float progress => isDone ? 1 : 0;
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    // Each file is an asset, found by file name with or without extension (case-insensitive):
    // .prefab -> GameObject template (see Prefab), .mp3/.ogg/.wav -> AudioClip, anything else -> TextAsset.
    public class AssetBundle : Object
    {
        internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();
        string dir;

        public static AssetBundle LoadFromFile(string path)
        {
            string d = Path.Combine(Application.streamingAssetsPath, path);
            if (!Directory.Exists(d))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            // Each call makes a new bundle even for a folder that is already open, unlike Unity,
            // which fails when the same bundle is loaded a second time.
            return new AssetBundle { dir = d, name = Path.GetFileName(d.TrimEnd('/', '\\')) };
        }
        public static AssetBundleCreateRequest LoadFromFileAsync(string path) => new AssetBundleCreateRequest { assetBundle = LoadFromFile(path) };

        string[] Files() => Directory.GetFiles(dir).Where(f => !Path.GetFileName(f).StartsWith(".")).OrderBy(f => f, StringComparer.Ordinal).ToArray();

        public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));
        public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));
        public Object LoadAsset(string name, Type type)
        {
            string[] fs = Files();
            string f = fs.FirstOrDefault(x => string.Equals(Path.GetFileName(x), name, StringComparison.OrdinalIgnoreCase))
                ?? fs.FirstOrDefault(x => string.Equals(Path.GetFileNameWithoutExtension(x), name, StringComparison.OrdinalIgnoreCase));
            Object o = f == null ? null : Load(f);
            // A missing sprite comes back as a new 1x1 sprite under the requested name in this
            // stub, unlike Unity, which returns null.
            if (o == null && type == typeof(Sprite)) o = new Sprite(name, 1, 1);
            return type.IsInstanceOfType(o) ? o : null;
        }
        public AssetBundleRequest LoadAssetAsync(string name) => LoadAssetAsync(name, typeof(Object));
        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object => LoadAssetAsync(name, typeof(T));
        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            return new AssetBundleRequest { asset = LoadAsset(name, type) };
        }

        // Assets already loaded stay valid either way.
        public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }

        static Object Load(string file)
        {
            if (cache.TryGetValue(file, out Object o) && o != null) return o;
            string ext = Path.GetExtension(file).ToLowerInvariant(), n = Path.GetFileNameWithoutExtension(file);
            o = ext == ".prefab" ? Prefab.Load(file) : ext == ".mp3" || ext == ".ogg" || ext == ".wav" ? new AudioClip(n) : new TextAsset(File.ReadAllBytes(file)) { name = n };
            return cache[file] = o;
        }
    }
}
