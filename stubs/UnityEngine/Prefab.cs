// Stand-in for Unity's serialized prefabs: reads the text format below into an inactive template kept out of the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    // Prefab format: one line per GameObject or component; nesting by indentation; blank and '#' lines are skipped.
    //   Name key=value ...     a GameObject, child of the nearest less-indented object line (the first line is the root).
    //                          Keys: pos=x,y,z  rot=x,y,z (euler degrees)  scale=x,y,z  layer=N  active=0|1
    //                          rect=w,h (gives it a RectTransform of that size; every object below a RectTransform gets one too).
    //   +Type member=value ... a component of the object above, by simple or full type name (engine or game). Each key names
    //                          a public field or property (case-insensitive): numbers, bool 0/1/true/false, string, enum name,
    //                          Vector2/Vector3 as x,y[,z], Quaternion as euler x,y,z, Color as r,g,b[,a], arrays and List<> as comma lists,
    //                          Sprite as name[:w:h] (world size, default 1x1), AudioClip by name, GameObject or a Component
    //                          type as a path below the object ("" = the object itself).
    // A value runs up to the next " key=", so names and texts may hold spaces, commas and dots ("1001,1,3.5,0", "Main Camera").
    // Example:  Logo pos=0,120,0 rect=400,200 active=0
    //             +Image color=1,1,1,0.5 sprite=logo fillAmount=1
    //             Title
    //               +Text text=Hello world
    internal static class Prefab
    {
        static readonly Regex Split = new Regex(@"\s+(?=[A-Za-z_][\w.]*=)");
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        internal static GameObject Load(string file)
        {
            var stack = new List<(int indent, GameObject g)>();
            var late = new List<Action>();
            GameObject root = null;
            string[] lines = File.ReadAllLines(file);
            for (int n = 0; n < lines.Length; n++)
            {
                string t = lines[n].Trim();
                if (t.Length == 0 || t[0] == '#') continue;
                int indent = lines[n].Length - lines[n].TrimStart().Length;
                while (stack.Count > 0 && stack[^1].indent >= indent) stack.RemoveAt(stack.Count - 1);
                GameObject parent = stack.Count > 0 ? stack[^1].g : null;
                string[] parts = Split.Split(t);
                try
                {
                    if (t[0] == '+') AddComponent(parent ?? throw new FormatException("component before any object"), parts, late);
                    else
                    {
                        if (parent == null && root != null) throw new FormatException("a second root");
                        bool rect = parts.Any(p => p.StartsWith("rect=")) || parent != null && parent.tr is RectTransform;
                        var g = new GameObject(parts[0], rect);
                        if (parent == null) root = g;
                        g.asset = true;
                        if (parent != null) g.tr.Attach(parent.tr);
                        foreach (string p in parts.Skip(1)) SetNodeKey(g, p);
                        stack.Add((indent, g));
                    }
                }
                catch (Exception e) when (!(e is FormatException f && f.Message.StartsWith(file)))
                {
                    throw new FormatException(file + ":" + (n + 1) + ": " + e.Message, e);
                }
            }
            foreach (Action a in late) a();
            return root ?? throw new FormatException(file + ": empty prefab");
        }

        static void SetNodeKey(GameObject g, string kv)
        {
            int e = kv.IndexOf('=');
            string k = kv.Substring(0, e), v = kv.Substring(e + 1);
            switch (k)
            {
                case "pos": g.tr.localPosition = (Vector3)Convert(v, typeof(Vector3)); break;
                case "rot": g.tr.localRotation = (Quaternion)Convert(v, typeof(Quaternion)); break;
                case "scale": g.tr.localScale = (Vector3)Convert(v, typeof(Vector3)); break;
                case "layer": g.layer = int.Parse(v, Inv); break;
                case "active": g.active = (bool)Convert(v, typeof(bool)); break;
                case "rect": ((RectTransform)g.tr).sizeDelta = (Vector2)Convert(v, typeof(Vector2)); break;
                default: throw new FormatException("unknown object key " + k);
            }
        }

        static void AddComponent(GameObject g, string[] parts, List<Action> late)
        {
            Type type = FindType(parts[0].Substring(1));
            Component c = typeof(Transform).IsAssignableFrom(type) ? g.tr : g.AddComponent(type);
            foreach (string kv in parts.Skip(1))
            {
                int e = kv.IndexOf('=');
                string k = kv.Substring(0, e), v = kv.Substring(e + 1);
                const BindingFlags bf = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;
                FieldInfo f = type.GetField(k, bf);
                PropertyInfo p = f == null ? type.GetProperty(k, bf) : null;
                Type mt = f?.FieldType ?? p?.PropertyType ?? throw new FormatException(type.Name + " has no member " + k);
                Action<object> set = x => { if (f != null) f.SetValue(c, x); else p.SetValue(c, x); };
                if (mt == typeof(GameObject) || typeof(Component).IsAssignableFrom(mt))
                    late.Add(() =>
                    {
                        Transform t = v.Length == 0 ? g.tr : g.tr.Find(v) ?? throw new FormatException(g.name + ": no child " + v);
                        set(mt == typeof(GameObject) ? t.go : t.GetComponent(mt));
                    });
                else set(Convert(v, mt));
            }
        }

        // Component types of the engine and of every assembly that references it, by simple and full name (engine first).
        static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type t)) return t;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies().OrderBy(a => a == typeof(Object).Assembly ? 0 : 1))
                if (a == typeof(Object).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == typeof(Object).Assembly.GetName().Name))
                    foreach (Type x in a.GetTypes())
                        if (typeof(Component).IsAssignableFrom(x))
                        {
                            types.TryAdd(x.Name, x);
                            types.TryAdd(x.FullName, x);
                        }
            return types.TryGetValue(name, out t) ? t : throw new FormatException("unknown component type " + name);
        }

        static object Convert(string v, Type t)
        {
            if (t == typeof(string)) return v;
            if (t == typeof(bool)) return v == "1" || v.Equals("true", StringComparison.OrdinalIgnoreCase);
            if (t.IsEnum) return Enum.Parse(t, v, true);
            if (t == typeof(Sprite))
            {
                if (v.Length == 0) return null;
                string[] s = v.Split(':');
                return s.Length < 3 ? new Sprite(s[0], 1, 1) : new Sprite(s[0], float.Parse(s[1], Inv), float.Parse(s[2], Inv));
            }
            if (t == typeof(AudioClip)) return v.Length == 0 ? null : new AudioClip(v);
            Type et = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
            if (et != null)
            {
                string[] items = v.Length == 0 ? new string[0] : v.Split(',');
                Array a = Array.CreateInstance(et, items.Length);
                for (int i = 0; i < items.Length; i++) a.SetValue(Convert(items[i].Trim(), et), i);
                if (t.IsArray) return a;
                var l = (IList)Activator.CreateInstance(t);
                foreach (object o in a) l.Add(o);
                return l;
            }
            if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color) || t == typeof(Quaternion))
            {
                float[] f = v.Split(',').Select(x => float.Parse(x, Inv)).ToArray();
                float At(int i, float d) => i < f.Length ? f[i] : d;
                if (t == typeof(Vector2)) return new Vector2(f[0], At(1, 0));
                if (t == typeof(Vector3)) return new Vector3(f[0], At(1, 0), At(2, 0));
                if (t == typeof(Quaternion)) return Quaternion.Euler(f[0], At(1, 0), At(2, 0));
                return new Color(f[0], f[1], f[2], At(3, 1));
            }
            return System.Convert.ChangeType(v, t, Inv);
        }
    }
}
