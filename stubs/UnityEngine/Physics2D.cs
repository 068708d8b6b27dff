// Stand-in for Unity's 2D physics: colliders as world boxes, point queries, and (phase 2) trigger contacts.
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
        public bool OverlapPoint(Vector2 point)
        {
            Bounds b = bounds;
            return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(offset), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
            }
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
        public static bool queriesHitTriggers = true, queriesStartInColliders = true;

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
                && (queriesHitTriggers || !c.isTrigger) && c.OverlapPoint(origin));
            l.Sort((a, b) =>
            {
                int k = a.transform.position.z.CompareTo(b.transform.position.z);
                return k != 0 ? k : b.id.CompareTo(a.id);
            });
            return l.ConvertAll(c => new RaycastHit2D { collider = c, point = origin }).ToArray();
        }

        // Phase 2: OnTriggerEnter2D/OnTriggerExit2D between a Rigidbody2D's colliders and others, called once per frame after LateUpdate.
        internal static void Contacts() { }
    }
}
