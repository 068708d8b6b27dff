// Stand-in for Unity's Object, GameObject and Component: lifetime, fake null, cloning, the component list.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal int id = ++nextId;
        internal bool destroyed;
        string objName = "";

        public virtual string name { get => objName; set => objName = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o == null);
        public override bool Equals(object o) => o is Object x ? this == x : o == null && destroyed;
        public override int GetHashCode() => id;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        // Destroy waits for the end of the frame (or t seconds more); DestroyImmediate does it now.
        public static void Destroy(Object o, float t = 0)
        {
            if (o != null) EngineHost.pending.Add((o, Time.time + t));
        }
        public static void DestroyImmediate(Object o)
        {
            if (o != null) o.Kill();
        }
        internal virtual void Kill() { destroyed = true; }

        /// <summary>
        /// Only the one-argument form; Unity's overloads taking position, rotation or parent are
        /// absent.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original);

        static Object Clone(Object o)
        {
            if (o == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = o as GameObject ?? (o as Component)?.gameObject;
            if (src == null)
            {
                Object c = (Object)o.MemberwiseClone();
                c.id = ++nextId;
                return c;
            }
            var map = new Dictionary<Object, Object>();
            GameObject copy = src.CopyTree(map);
            foreach (var kv in map)
                if (kv.Key is Component c && !(c is Transform)) CopyFields(c, (Component)kv.Value, map);
            copy.name = src.name + "(Clone)";
            copy.tr.localPosition = src.tr.position;
            copy.tr.localRotation = src.tr.rotation;
            copy.tr.Attach(null);
            if (copy.activeInHierarchy) EngineHost.Walk(copy, true);
            return map[o];
        }

        // Copies what Unity would serialize: every field of engine types, public (or [SerializeField]) fields of the game's.
        static void CopyFields(Component s, Component d, Dictionary<Object, Object> map)
        {
            bool engine = s.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = s.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || !engine && !GameField(f)) continue;
                    object v = f.GetValue(s);
                    if (v is Object ov) v = map.TryGetValue(ov, out Object r) ? r : ov;
                    else if (v is Events.UnityEventBase) v = Activator.CreateInstance(v.GetType());
                    else if (v is Array a) v = a.Clone();
                    else if (v != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(v.GetType(), v);
                    // Other reference values, such as instances of plain serializable classes, are
                    // shared with the source here, whereas Unity's serialization gives the clone
                    // its own copy.
                    f.SetValue(d, v);
                }
            if (s is Behaviour b) ((Behaviour)d).on = b.on;
        }
        static bool GameField(FieldInfo f) => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !typeof(Delegate).IsAssignableFrom(f.FieldType)
            && !(f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() != typeof(List<>));
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public sealed class GameObject : Object
    {
        internal List<Component> comps = new List<Component>();
        internal Transform tr;
        internal bool active = true, asset;
        public int layer;

        public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0)
        {
            EngineHost.roots.Add(this);
            foreach (Type t in components)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }
        internal GameObject(string name, bool rect)
        {
            this.name = name;
            tr = rect ? new RectTransform() : new Transform();
            tr.go = this;
            comps.Add(tr);
        }

        public Transform transform => tr;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (tr.parentT != null ? tr.parentT.go.activeInHierarchy : !asset && !destroyed);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) EngineHost.Walk(this, value);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        /// <summary>
        /// No RequireComponent or DisallowMultipleComponent handling here, unlike Unity, which adds
        /// required components and refuses disallowed duplicates.
        /// </summary>
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour m && activeInHierarchy) m.Wake();
            return c;
        }
        internal void Attach(Component c)
        {
            c.go = this;
            comps.Add(c);
            c.Init();
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in comps)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public T[] GetComponents<T>() => comps.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] a = GetComponentsInChildren<T>(includeInactive);
            return a.Length > 0 ? a[0] : default;
        }
        // Self first, depth-first; objects whose own flag is off are skipped with their children unless includeInactive.
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            Collect(l, includeInactive);
            return l.ToArray();
        }
        void Collect<T>(List<T> l, bool inc)
        {
            if (!inc && !active) return;
            foreach (Component c in comps)
                if (c is T t) l.Add(t);
            foreach (Transform ch in tr.children) ch.go.Collect(l, inc);
        }
        /// <summary>
        /// Inactive objects are searched too here; Unity's GetComponentInParent without
        /// includeInactive returns only components on active objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = tr; t != null; t = t.parentT)
                if (t.go.GetComponent(typeof(T)) is T r) return r;
            return default;
        }

        // Active objects only, whole scene, depth-first.
        public static GameObject Find(string name)
        {
            // A name containing '/' is compared whole here, unlike Unity's Find, which treats it
            // as a hierarchy path.
            foreach (GameObject g in EngineHost.roots.ToArray())
            {
                GameObject r = Search(g, name);
                if (r != null) return r;
            }
            return null;
        }
        static GameObject Search(GameObject g, string name)
        {
            if (!g.active) return null;
            if (g.name == name) return g;
            foreach (Transform c in g.tr.children)
            {
                GameObject r = Search(c.go, name);
                if (r != null) return r;
            }
            return null;
        }

        internal GameObject CopyTree(Dictionary<Object, Object> map)
        {
            var g = new GameObject(name, tr is RectTransform) { active = active, layer = layer };
            map[this] = g;
            map[tr] = g.tr;
            g.tr.localPosition = tr.localPosition;
            g.tr.localRotation = tr.localRotation;
            g.tr.localScale = tr.localScale;
            if (tr is RectTransform rt) ((RectTransform)g.tr).sizeDelta = rt.sizeDelta;
            foreach (Component c in comps)
                if (!(c is Transform))
                {
                    Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                    map[c] = n;
                    g.Attach(n);
                }
            foreach (Transform ch in tr.children) ch.go.CopyTree(map).tr.Attach(g.tr);
            return g;
        }

        internal override void Kill()
        {
            if (destroyed) return;
            if (activeInHierarchy) EngineHost.Walk(this, false);
            foreach (Transform ch in tr.children.ToArray()) ch.go.Kill();
            foreach (Component c in comps.ToArray()) c.Kill();
            if (tr.parentT != null) tr.parentT.children.Remove(tr);
            else EngineHost.roots.Remove(this);
            tr.destroyed = destroyed = true;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.tr;
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();

        internal virtual void Init() { }
        internal override void Kill()
        {
            // Destroying a Transform is ignored silently here; Unity refuses it too but logs an
            // error.
            if (destroyed || this is Transform) return;
            if (this is MonoBehaviour m)
            {
                m.Disable(true);
                if (m.awake) m.Send(Msg.OnDestroy);
            }
            destroyed = true;
            go.comps.Remove(this);
        }
    }
}
