// Stand-in for Unity's Input and Touch: a per-frame snapshot that the host fills (EngineHost.SetTouches/SetMouse).
namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public TouchPhase phase;
        public Vector2 position, deltaPosition;
    }

    public static class Input
    {
        internal static Touch[] next = new Touch[0], cur = new Touch[0];
        internal static bool mouseNext, mouseNow, mousePrev;
        internal static Vector3 mouseNextPos, mousePos;

        public static int touchCount => cur.Length;
        public static Touch[] touches => (Touch[])cur.Clone();
        public static Touch GetTouch(int index) => cur[index];
        public static Vector3 mousePosition => mousePos;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseNow && !mousePrev;
        public static bool GetMouseButton(int button) => button == 0 && mouseNow;
        public static bool GetMouseButtonUp(int button) => button == 0 && !mouseNow && mousePrev;

        internal static void BeginFrame()
        {
            cur = next;
            next = new Touch[0];
            mousePrev = mouseNow;
            mouseNow = mouseNext;
            mousePos = mouseNextPos;
        }
        internal static void Reset()
        {
            next = cur = new Touch[0];
            mouseNext = mouseNow = mousePrev = false;
            mouseNextPos = mousePos = Vector3.zero;
        }
    }
}
