// Stand-in for UnityEngine.EventSystems: event data, EventTrigger entries, the EventSystem's UI raycast and event dispatch.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType
    {
        PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, Drag, Drop, Scroll, UpdateSelected, Select, Deselect,
        Move, InitializePotentialDrag, BeginDrag, EndDrag, Submit, Cancel
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }
        public Vector2 position, delta, pressPosition;
        public int pointerId;
        public InputButton button;
        public bool dragging;
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
        public float distance;
    }

    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        internal void Execute(EventTriggerType id, BaseEventData data)
        {
            foreach (Entry e in triggers.ToArray())
                if (e.eventID == id) e.callback.Invoke(data);
        }
        public virtual void OnPointerEnter(PointerEventData eventData) => Execute(EventTriggerType.PointerEnter, eventData);
        public virtual void OnPointerExit(PointerEventData eventData) => Execute(EventTriggerType.PointerExit, eventData);
        public virtual void OnPointerDown(PointerEventData eventData) => Execute(EventTriggerType.PointerDown, eventData);
        public virtual void OnPointerUp(PointerEventData eventData) => Execute(EventTriggerType.PointerUp, eventData);
        public virtual void OnPointerClick(PointerEventData eventData) => Execute(EventTriggerType.PointerClick, eventData);
        public virtual void OnBeginDrag(PointerEventData eventData) => Execute(EventTriggerType.BeginDrag, eventData);
        public virtual void OnDrag(PointerEventData eventData) => Execute(EventTriggerType.Drag, eventData);
        public virtual void OnEndDrag(PointerEventData eventData) => Execute(EventTriggerType.EndDrag, eventData);
    }

    // current is the last enabled EventSystem; it stays set while disabled (the callers toggle it through current).
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        void OnEnable() => current = this;

        // Active raycast-target Graphics whose screen rect holds the position, topmost (drawn last) first.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (GameObject g in EngineHost.roots) Hit(g, eventData.position, raycastResults);
            raycastResults.Reverse();
        }
        static void Hit(GameObject g, Vector2 p, List<RaycastResult> l)
        {
            if (!g.active) return;
            if (g.tr is RectTransform rt && g.GetComponent<Graphic>() is Graphic gr && gr.enabled && gr.raycastTarget && rt.ScreenRect().Contains(p))
                l.Add(new RaycastResult { gameObject = g });
            foreach (Transform t in g.tr.children) Hit(t.go, p, l);
        }

        // ExecuteEvents: the event goes to every handler on the nearest ancestor-or-self of g that has one (Unity's handler
        // interfaces: an EventTrigger takes every event, a ScrollRect the drag events, a Button the pointer ones); that object or null.
        internal static GameObject Handler(GameObject g, EventTriggerType t)
        {
            for (Transform tr = g.tr; tr != null; tr = tr.parentT)
                if (tr.go.comps.Exists(c => Handles(c, t))) return tr.go;
            return null;
        }
        static bool Handles(Component c, EventTriggerType t) => c is Behaviour b && !b.destroyed && b.isActiveAndEnabled && (c is EventTrigger
            || c is ScrollRect && (t == EventTriggerType.BeginDrag || t == EventTriggerType.Drag || t == EventTriggerType.EndDrag)
            || c is Button && t <= EventTriggerType.PointerClick);
        internal static GameObject Execute(GameObject g, EventTriggerType t, PointerEventData d)
        {
            GameObject h = Handler(g, t);
            if (h != null)
                foreach (Component c in h.comps.FindAll(c => Handles(c, t)))
                    try
                    {
                        if (c is ScrollRect s)
                        {
                            if (t == EventTriggerType.BeginDrag) s.OnBeginDrag(d);
                            else if (t == EventTriggerType.Drag) s.OnDrag(d);
                            else s.OnEndDrag(d);
                        }
                        else if (c is EventTrigger e) e.Execute(t, d);
                    }
                    catch (Exception x)
                    {
                        EngineHost.Report(x);
                    }
            return h;
        }

        public bool IsPointerOverGameObject() => IsPointerOverGameObject(-1);
        public bool IsPointerOverGameObject(int pointerId)
        {
            Vector2 p = Input.mousePosition;
            foreach (Touch t in Input.touches)
                if (t.fingerId == pointerId) p = t.position;
            var l = new List<RaycastResult>();
            RaycastAll(new PointerEventData(this) { position = p }, l);
            return l.Count > 0;
        }
    }
}
