// Stand-in for Unity's Input and Touch: a per-frame snapshot that the host fills (EngineHost.SetMouse/Touch).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    /// <summary>
    /// Only fingerId, phase, position and deltaPosition; Unity's Touch also has tapCount, pressure,
    /// radius and more.
    /// </summary>
    public struct Touch
    {
        public int fingerId;
        public TouchPhase phase;
        public Vector2 position, deltaPosition;
    }

    public static class Input
    {
        internal static Touch[] cur = new Touch[0];
        internal static bool mouseNext, mouseNow, mousePrev;
        internal static Vector3 mouseNextPos, mousePos;
        // Held fingers: the last phase set by the host, reported once, then Stationary until an Ended.
        static readonly SortedDictionary<int, Touch> fingers = new SortedDictionary<int, Touch>();

        public static int touchCount => cur.Length;
        public static Touch[] touches => (Touch[])cur.Clone();
        public static Touch GetTouch(int index) => cur[index];
        public static Vector3 mousePosition => mousePos;
        /// <summary>
        /// Only button 0 is tracked, so other buttons always read false here, unlike Unity, which
        /// reports right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseNow && !mousePrev;
        public static bool GetMouseButton(int button) => button == 0 && mouseNow;
        public static bool GetMouseButtonUp(int button) => button == 0 && !mouseNow && mousePrev;

        internal static void Finger(TouchPhase phase, Vector2 pos, int id)
        {
            bool held = fingers.TryGetValue(id, out Touch t);
            fingers[id] = new Touch { fingerId = id, phase = phase, position = pos, deltaPosition = held ? pos - t.position : Vector2.zero };
        }

        internal static void BeginFrame()
        {
            var l = new List<Touch>();
            foreach (int id in new List<int>(fingers.Keys))
            {
                Touch t = fingers[id];
                l.Add(t);
                if (t.phase >= TouchPhase.Ended) fingers.Remove(id);
                else fingers[id] = new Touch { fingerId = id, phase = TouchPhase.Stationary, position = t.position };
            }
            cur = l.ToArray();
            mousePrev = mouseNow;
            mouseNow = mouseNext;
            mousePos = mouseNextPos;
        }
        internal static void Reset()
        {
            cur = new Touch[0];
            fingers.Clear();
            mouseNext = mouseNow = mousePrev = false;
            mouseNextPos = mousePos = Vector3.zero;
        }
    }
}
