// Stand-in for Unity's Transform and RectTransform: a parent chain whose world pose is computed on demand.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        Vector3 lp, ls = Vector3.one;
        Quaternion lr = Quaternion.identity;

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
        public Vector3 position
        {
            get => parentT == null ? lp : parentT.TransformPoint(lp);
            set => lp = parentT == null ? value : parentT.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentT == null ? lr : parentT.rotation * lr;
            set => lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls);
        public Transform parent { get => parentT; set => SetParent(value); }
        public Transform root => parentT == null ? this : parentT.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = lp + lr * Vector3.Scale(ls, p);
            return parentT == null ? v : parentT.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentT != null) p = parentT.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(lr) * (p - lp);
            return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
        }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        // Direct children per path segment, inactive ones included; null when missing.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string s in path.Split('/'))
            {
                t = t.children.Find(c => c.name == s);
                if (t == null) return null;
            }
            return t;
        }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 wp = position, sc = lossyScale;
            Quaternion wr = rotation;
            bool was = go.activeInHierarchy;
            Attach(p);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                ls = new Vector3(Div(sc.x, ps.x), Div(sc.y, ps.y), Div(sc.z, ps.z));
            }
            if (was != go.activeInHierarchy) EngineHost.Walk(go, !was);
        }
        internal void Attach(Transform p)
        {
            if (parentT != null) parentT.children.Remove(this);
            else EngineHost.roots.Remove(go);
            parentT = p;
            if (p != null) p.children.Add(this);
            else if (!go.asset) EngineHost.roots.Add(go);
        }

        public int GetSiblingIndex() => parentT == null ? EngineHost.roots.IndexOf(go) : parentT.children.IndexOf(this);
    }

    // anchoredPosition is the local x,y; a UI object's screen rect is centred on its world position, sized sizeDelta*lossyScale.
    public class RectTransform : Transform
    {
        /// <summary>
        /// Taken as the full size of the rect, which in Unity holds only when both anchors
        /// coincide; anchors are not modelled here.
        /// </summary>
        public Vector2 sizeDelta;
        /// <summary>
        /// Just the local x,y, unlike Unity, where it is measured from the anchor reference point
        /// rather than from the parent's origin.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
        internal Rect ScreenRect()
        {
            Vector3 p = position, s = lossyScale;
            float w = Math.Abs(sizeDelta.x * s.x), h = Math.Abs(sizeDelta.y * s.y);
            return new Rect(p.x - w / 2, p.y - h / 2, w, h);
        }
    }
}
