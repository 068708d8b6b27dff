// Stand-in for Unity's Camera, Light, Renderer, SpriteRenderer, Sprite and Texture2D. Art is a name and a size, no pixels.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    // Size in world units at 100 pixels per unit; bounds are local, around the pivot.
    public class Sprite : Object
    {
        public Rect rect;
        public Bounds bounds;
        public Vector2 pivot;
        public float pixelsPerUnit = 100;
        public Texture2D texture;

        internal Sprite(string name, float w, float h, Vector2 pivot)
        {
            this.name = name;
            this.pivot = pivot;
            rect = new Rect(0, 0, w * 100, h * 100);
            bounds = new Bounds(new Vector3((0.5f - pivot.x) * w, (0.5f - pivot.y) * h, 0), new Vector3(w, h, 0));
        }
        internal Sprite(string name, float w, float h) : this(name, w, h, new Vector2(0.5f, 0.5f)) { }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
        {
            return new Sprite("", rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, pivot) { texture = texture, pixelsPerUnit = pixelsPerUnit, rect = rect };
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        // World AABB of the sprite, current at every read.
        public override Bounds bounds
        {
            get
            {
                if (sprite == null) return base.bounds;
                Vector3 s = transform.lossyScale, z = sprite.bounds.size;
                return new Bounds(transform.TransformPoint(sprite.bounds.center), new Vector3(Math.Abs(z.x * s.x), Math.Abs(z.y * s.y), 0));
            }
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
        public Color color = Color.white;
    }

    // Orthographic: the camera's position is the screen centre, orthographicSize is half the screen height in world units.
    public class Camera : Behaviour
    {
        internal static List<Camera> all = new List<Camera>();
        public bool orthographic = true;
        public float orthographicSize = 5;

        public float aspect => (float)Screen.width / Screen.height;
        /// <summary>
        /// Takes the first enabled camera on an active object, with no regard to tags, unlike
        /// Unity, which takes only a camera tagged MainCamera.
        /// </summary>
        public static Camera main => all.Find(c => c != null && c.on && c.go.activeInHierarchy);
        internal override void Init() => all.Add(this);

        float Unit => 2 * orthographicSize / Screen.height;
        /// <summary>
        /// Always maps as an unrotated orthographic camera, even when orthographic is false, unlike
        /// Unity, which uses the camera's projection and rotation.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * Unit, c.y + (p.y - Screen.height / 2f) * Unit, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / Unit + Screen.width / 2f, (p.y - c.y) / Unit + Screen.height / 2f, p.z - c.z);
        }
    }
}
