// Stand-in for Unity's 2D physics: box colliders, point queries and trigger contacts from world bounds; no forces or collisions.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
    }

    public class Collider2D : Behaviour
    {
        internal static List<Collider2D> all = new List<Collider2D>();
        public bool isTrigger;
        public Vector2 offset;
        internal override void Init() => all.Add(this);
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        public virtual Bounds bounds => new Bounds(transform.TransformPoint(offset), Vector3.zero);
        public virtual bool OverlapPoint(Vector2 point)
        {
            Bounds b = bounds;
            return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        // The world AABB of the transformed box.
        public override Bounds bounds
        {
            get
            {
                Vector3 lo = new Vector3(float.MaxValue, float.MaxValue, 0), hi = -lo;
                for (int i = 0; i < 4; i++)
                {
                    Vector3 p = transform.TransformPoint(new Vector3(offset.x + size.x * ((i & 1) - 0.5f), offset.y + size.y * ((i >> 1) - 0.5f), 0));
                    lo = new Vector3(Math.Min(lo.x, p.x), Math.Min(lo.y, p.y), p.z);
                    hi = new Vector3(Math.Max(hi.x, p.x), Math.Max(hi.y, p.y), p.z);
                }
                return new Bounds((lo + hi) / 2, hi - lo);
            }
        }
        public override bool OverlapPoint(Vector2 point)
        {
            Vector3 s = transform.lossyScale;
            if (s.x == 0 || s.y == 0) return false;
            Vector3 l = transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z));
            return Math.Abs(l.x - offset.x) <= size.x / 2 && Math.Abs(l.y - offset.y) <= size.y / 2;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public Transform transform => collider != null ? collider.transform : null;
        public static implicit operator bool(RaycastHit2D h) => h.collider != null;
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -5)
        {
            RaycastHit2D[] a = RaycastAll(origin, direction, distance, layerMask);
            return a.Length > 0 ? a[0] : default;
        }

        // Only point queries (the callers pass a zero direction): enabled colliders of active objects on the mask's layers
        // that contain origin, topmost (smallest world z) first, then newest.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -5)
        {
            List<Collider2D> l = Collider2D.all.FindAll(c => c != null && c.on && c.go.activeInHierarchy && (layerMask & 1 << c.go.layer) != 0
                && c.OverlapPoint(origin));
            l.Sort((a, b) =>
            {
                int k = a.transform.position.z.CompareTo(b.transform.position.z);
                return k != 0 ? k : b.id.CompareTo(a.id);
            });
            return l.ConvertAll(c => new RaycastHit2D { collider = c, point = origin }).ToArray();
        }

        // A pair of touching colliders (a older than b) and the objects told about it: each collider's own and its body's.
        struct Contact
        {
            public Collider2D a, b;
            public GameObject ga, gb;
            public long Key => (long)a.id << 32 | (uint)b.id;
        }
        static List<Contact> contacts = new List<Contact>();

        // After LateUpdate: pairs of enabled colliders on active objects, of different bodies (at least one body), at least
        // one a trigger, whose world AABBs overlap. A new pair gets OnTriggerEnter2D, a pair that ended (or whose collider went
        // away) OnTriggerExit2D: first exits, then enters, oldest collider first.
        internal static void Contacts()
        {
            List<Collider2D> live = Collider2D.all.FindAll(c => !c.destroyed && c.on && c.go.activeInHierarchy);
            Rigidbody2D[] body = live.ConvertAll(c => c.attachedRigidbody).ToArray();
            Bounds[] box = live.ConvertAll(c => c.bounds).ToArray();
            var now = new List<Contact>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Bounds p = box[i], q = box[j];
                    if (body[i] != body[j] && (live[i].isTrigger || live[j].isTrigger)
                        && p.min.x < q.max.x && q.min.x < p.max.x && p.min.y < q.max.y && q.min.y < p.max.y)
                        now.Add(new Contact { a = live[i], b = live[j], ga = body[i]?.go, gb = body[j]?.go });
                }
            var was = new HashSet<long>(contacts.ConvertAll(c => c.Key));
            var keep = new HashSet<long>(now.ConvertAll(c => c.Key));
            List<Contact> old = contacts;
            contacts = now;
            foreach (Contact c in old)
                if (!keep.Contains(c.Key)) Tell(c, Msg.OnTriggerExit2D);
            foreach (Contact c in now)
                if (!was.Contains(c.Key)) Tell(c, Msg.OnTriggerEnter2D);
        }
        static void Tell(Contact c, Msg m)
        {
            Tell(c.a.go, c.ga, c.b, m);
            Tell(c.b.go, c.gb, c.a, m);
        }
        // Behaviours get trigger messages even when disabled, as in Unity.
        static void Tell(GameObject g, GameObject bodyGo, Collider2D other, Msg m)
        {
            foreach (GameObject x in bodyGo == null || bodyGo == g ? new[] { g } : new[] { g, bodyGo })
                foreach (Component k in x.comps.ToArray())
                    if (k is MonoBehaviour b && b.awake && !b.destroyed) b.Send(m, other);
        }
        internal static void Reset() => contacts.Clear();
    }
}
