// Stand-in for UnityEngine.EventSystems: event data, EventTrigger entries, the EventSystem's UI raycast and event dispatch.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType
    {
        PointerExit, PointerDown, PointerUp, PointerClick, Drag, BeginDrag, EndDrag
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position, delta, pressPosition;
        public bool dragging;
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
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
    }
}
