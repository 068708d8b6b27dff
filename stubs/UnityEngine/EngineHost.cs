// The host's side of the engine stand-in (no Unity counterpart): settings, the frame loop, input (touches, mouse, UI pointer
// events), focus, lookup by path, and Dump, the text that stands in for the renderer. Screen positions are pixels, origin bottom-left: world objects
// through Camera.main, UI objects (RectTransform) straight from their world position.
// Dump line: indent, name, @x,y, then sprite= (name, or WxH for one made from a downloaded texture), color=r,g,b,a (when not opaque white), fill= (when below 1), text="...",
// hidden (renderer or graphic disabled) and scale=x,y,z (when not 1), where present.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static string persistentDataPath = "saves";
        public static string streamingAssetsPath = System.IO.Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        // Exceptions printed by the loop (messages and coroutines) since the last Reset.
        public static int Exceptions;

        internal static int displayW = 1280, displayH = 720;
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> waiting = new List<Coroutine>(), endOfFrame = new List<Coroutine>();
        internal static List<(Object o, float t)> pending = new List<(Object, float)>();

        // The display size (Screen.currentResolution) and the render size (Screen.width/height).
        public static void SetDisplay(int width, int height)
        {
            displayW = Screen.w = width;
            displayH = Screen.h = height;
            Canvas.FitAll();
        }

        // Destroys every scene object now and clears the loop, time, input and caches; the settings above stay.
        public static void Reset()
        {
            foreach (GameObject g in roots.ToArray()) g.Kill();
            roots.Clear();
            behaviours.Clear();
            waiting.Clear();
            endOfFrame.Clear();
            pending.Clear();
            Time.Reset();
            Input.Reset();
            AssetBundle.cache.Clear();
            EventSystem.current = null;
            Camera.all.Clear();
            Collider2D.all.Clear();
            Physics2D.Reset();
            PlayerPrefs.Reload();
            Screen.w = displayW;
            Screen.h = displayH;
            Screen.nw = 0;
            Random.InitState(0);
            Exceptions = 0;
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++) RunFrame();
        }

        public static void RunFrame()
        {
            Screen.Apply();
            Input.BeginFrame();
            Time.frameCount++;
            Time.time += Time.deltaTime;
            for (int i = 0; i < behaviours.Count; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (!b.started && Live(b))
                {
                    b.started = true;
                    b.Send(Msg.Start);
                }
            }
            Each(Msg.Update);
            List<Coroutine> cur = waiting;
            waiting = new List<Coroutine>();
            foreach (Coroutine c in cur)
                if (!c.done)
                {
                    if (c.Ready) c.Step();
                    else waiting.Add(c);
                }
            Each(Msg.LateUpdate);
            Physics2D.Contacts();
            cur = endOfFrame;
            endOfFrame = new List<Coroutine>();
            foreach (Coroutine c in cur)
                if (!c.done) c.Step();
            for (bool any = true; any;)
            {
                any = false;
                foreach (var p in pending.ToArray())
                    if (p.t <= Time.time + 1e-5f)
                    {
                        any = true;
                        pending.Remove(p);
                        p.o.Kill();
                    }
            }
            behaviours.RemoveAll(b => b.destroyed);
            Collider2D.all.RemoveAll(c => c.destroyed);
            Camera.all.RemoveAll(c => c.destroyed);
        }

        static bool Live(MonoBehaviour b) => !b.destroyed && b.on && b.go.activeInHierarchy;
        static void Each(Msg m)
        {
            int n = behaviours.Count;
            for (int i = 0; i < n; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (b.started && Live(b)) b.Send(m);
            }
        }

        // Activation or deactivation of a subtree: Awake/OnEnable or OnDisable, stopping coroutines.
        internal static void Walk(GameObject g, bool on)
        {
            foreach (Component c in g.comps.ToArray())
                if (c is MonoBehaviour m)
                {
                    if (on) m.Wake();
                    else m.Disable(true);
                    if (on != g.activeInHierarchy) return;
                }
            foreach (Transform t in g.tr.children.ToArray())
                if (t.go.active) Walk(t.go, on);
        }

        internal static void Report(Exception e)
        {
            if (e is System.Reflection.TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Exceptions++;
            Console.WriteLine("[Exception] " + e);
        }

        // Touches for the next frame only; the mouse state stays until changed. Positions in pixels, origin bottom-left.
        public static void SetMouse(bool pressed, Vector2 position)
        {
            Input.mouseNext = pressed;
            Input.mouseNextPos = position;
        }

        // One touch for the next frame: a finger on mobile platforms (it stays held, Stationary, until Ended), else the mouse.
        public static void Touch(TouchPhase phase, Vector2 pos, int fingerId = 0)
        {
            if (Application.isMobilePlatform) Input.Finger(phase, pos, fingerId);
            else SetMouse(phase < TouchPhase.Ended, pos);
        }

        // UI pointer events, delivered now as the EventSystem would from a pointer at the object's screen centre, to the
        // nearest ancestor-or-self with a handler. Each returns whether one took it, else prints why not: not found,
        // inactive, ui off (EventSystem.current disabled), blocked by PATH (a raycast target drawn above, such as a mask;
        // not for up and exit, which go to the object pressed or entered), no handler.
        public static bool Pointer(string path, EventTriggerType type) =>
            Send(path, type != EventTriggerType.PointerUp && type != EventTriggerType.PointerExit, type);
        public static bool Click(string path) => Send(path, true, EventTriggerType.PointerDown, EventTriggerType.PointerUp, EventTriggerType.PointerClick);
        static bool Send(string path, bool raycast, params EventTriggerType[] types)
        {
            GameObject g = UITarget(path, out PointerEventData d, raycast);
            bool any = false;
            if (g != null)
                foreach (EventTriggerType t in types) any |= EventSystem.Execute(g, t, d) != null;
            if (g != null && !any) Console.WriteLine("no handler: " + path);
            return any;
        }

        // BeginDrag, then Drag in steps of dx/steps with a frame after each, then EndDrag, to the drag handler above PATH.
        public static bool Drag(string path, float dx, int steps = 10)
        {
            GameObject g = UITarget(path, out PointerEventData d), h = g == null ? null : EventSystem.Handler(g, EventTriggerType.Drag);
            if (h == null)
            {
                if (g != null) Console.WriteLine("no handler: " + path);
                return false;
            }
            d.delta = new Vector2(dx / steps, 0);
            d.position += d.delta;
            EventSystem.Execute(h, EventTriggerType.BeginDrag, d);
            d.dragging = true;
            for (int i = 0; i < steps; i++)
            {
                if (i > 0) d.position += d.delta;
                EventSystem.Execute(h, EventTriggerType.Drag, d);
                RunFrame();
            }
            EventSystem.Execute(h, EventTriggerType.EndDrag, d);
            d.dragging = false;
            return true;
        }

        // Text typed into the InputField at PATH: text (onValueChanged), then onEndEdit.
        public static bool Type(string path, string text)
        {
            GameObject g = UITarget(path, out _);
            InputField f = g == null ? null : g.GetComponent<InputField>();
            if (f == null || !f.isActiveAndEnabled)
            {
                if (g != null) Console.WriteLine("no input field: " + path);
                return false;
            }
            f.text = text;
            f.onEndEdit.Invoke(f.text);
            return true;
        }

        static GameObject UITarget(string path, out PointerEventData d, bool raycast = true)
        {
            d = null;
            GameObject g = FindPath(path);
            EventSystem es = EventSystem.current;
            string why = g == null ? "not found" : !g.activeInHierarchy ? "inactive" : es == null || !es.isActiveAndEnabled ? "ui off" : null;
            if (why == null)
            {
                d = new PointerEventData(es) { position = ScreenPos(g) };
                d.pressPosition = d.position;
                var hits = new List<RaycastResult>();
                if (raycast) es.RaycastAll(d, hits);
                GameObject top = hits.Count > 0 ? hits[0].gameObject : null;
                if (top != null && DrawnAbove(top, g)) why = "blocked by " + string.Join("/", Chain(top.tr).ConvertAll(t => t.name));
            }
            if (why == null) return g;
            Console.WriteLine(why + ": " + path);
            return null;
        }
        // Whether a is drawn after b and is neither b's ancestor nor below it: compare the branches where their chains part.
        static bool DrawnAbove(GameObject a, GameObject b)
        {
            List<Transform> x = Chain(a.tr), y = Chain(b.tr);
            int i = 0;
            while (i < x.Count && i < y.Count && x[i] == y[i]) i++;
            return i < x.Count && i < y.Count && x[i].GetSiblingIndex() > y[i].GetSiblingIndex();
        }
        static List<Transform> Chain(Transform t)
        {
            var l = new List<Transform>();
            for (; t != null; t = t.parentT) l.Insert(0, t);
            return l;
        }
        static Vector2 ScreenPos(GameObject g)
        {
            Camera cam = Camera.main;
            return !(g.tr is RectTransform) && cam != null ? cam.WorldToScreenPoint(g.tr.position) : g.tr.position;
        }

        public static void Focus(bool focus)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.destroyed && b.go.activeInHierarchy) b.Send(Msg.OnApplicationFocus, focus);
        }

        // "Root/Child/Grandchild" from a scene root, inactive objects included.
        public static GameObject FindPath(string path)
        {
            string[] s = path.Trim('/').Split('/', 2);
            foreach (GameObject g in roots)
                if (g.name == s[0])
                {
                    Transform t = s.Length == 1 ? g.tr : g.tr.Find(s[1]);
                    if (t != null) return t.go;
                }
            return null;
        }

        public static string Dump(string path = null)
        {
            var sb = new StringBuilder();
            if (path == null)
                foreach (GameObject g in roots) Dump(g, 0, sb);
            else
            {
                GameObject g = FindPath(path);
                if (g == null) return "not found: " + path + "\n";
                if (!g.activeInHierarchy) return "inactive: " + path + "\n";
                Dump(g, 0, sb);
            }
            return sb.ToString();
        }

        static void Dump(GameObject g, int depth, StringBuilder sb)
        {
            if (!g.active) return;
            Vector2 p = ScreenPos(g);
            sb.Append(' ', depth * 2).Append(g.name).Append(" @").Append(N(p.x)).Append(',').Append(N(p.y));
            var sr = g.GetComponent<SpriteRenderer>();
            var gr = g.GetComponent<Graphic>();
            Sprite s = sr != null ? sr.sprite : (gr as Image)?.sprite;
            if (s != null) sb.Append(" sprite=").Append(s.name);
            if (s != null && s.texture != null) sb.Append(N(s.rect.width)).Append('x').Append(N(s.rect.height));
            Color c = sr != null ? sr.color : gr != null ? gr.color : Color.white;
            if (c != Color.white) sb.Append(" color=").Append(N(c.r)).Append(',').Append(N(c.g)).Append(',').Append(N(c.b)).Append(',').Append(N(c.a));
            if (gr is Image im && im.fillAmount < 1) sb.Append(" fill=").Append(N(im.fillAmount));
            if (gr is Text tx) sb.Append(" text=\"").Append(tx.text).Append('"');
            if (sr != null && !sr.enabled || gr != null && !gr.enabled) sb.Append(" hidden");
            Vector3 ls = g.tr.localScale;
            if (ls != Vector3.one) sb.Append(" scale=").Append(N(ls.x)).Append(',').Append(N(ls.y)).Append(',').Append(N(ls.z));
            sb.Append('\n');
            foreach (Transform t in g.tr.children) Dump(t.go, depth + 1, sb);
        }
        static string N(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);
    }
}
