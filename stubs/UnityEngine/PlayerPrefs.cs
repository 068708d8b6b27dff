// Stand-in for Unity's PlayerPrefs (int values only): "i<TAB>key<TAB>value" lines (escaped) in persistentDataPath/playerprefs.txt, written on every change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, int> data;
        static string loadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");
        static Dictionary<string, int> D
        {
            get
            {
                string f = FilePath;
                if (data != null && loadedFrom == f) return data;
                data = new Dictionary<string, int>();
                loadedFrom = f;
                if (File.Exists(f))
                    foreach (string line in File.ReadAllLines(f))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length != 3 || p[0] != "i") continue;
                        data[Uri.UnescapeDataString(p[1])] = int.Parse(Uri.UnescapeDataString(p[2]), CultureInfo.InvariantCulture);
                    }
                return data;
            }
        }
        internal static void Reload() { data = null; }

        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in D)
                sb.Append("i\t").Append(Uri.EscapeDataString(kv.Key)).Append('\t').Append(kv.Value.ToString(CultureInfo.InvariantCulture)).Append('\n');
            File.WriteAllText(FilePath, sb.ToString());
        }

        public static int GetInt(string key, int defaultValue = 0) => D.TryGetValue(key, out int i) ? i : defaultValue;
        public static void SetInt(string key, int value)
        {
            D[key] = value;
            // Writes the file on every change, unlike Unity, which keeps changes in memory until
            // Save or a normal quit.
            Save();
        }
    }
}
