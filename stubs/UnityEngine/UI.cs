// Stand-in for UnityEngine.UI (Graphic, Image, Text, Button, ScrollRect, InputField; state only, no drawing) and Canvas.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    // Takes the pointer events (does nothing with them), so, as in Unity, they stop here and do not reach a parent.
    public class Button : MonoBehaviour { }

    // Setting text fires onValueChanged when it changes; the host's Type also fires onEndEdit.
    public class InputField : MonoBehaviour
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();
        string t = "";
        public string text
        {
            get => t;
            set
            {
                if (t == (value ?? "")) return;
                t = value ?? "";
                onValueChanged.Invoke(t);
            }
        }
    }

    // Unrestricted movement. The normalized position maps the content's centre across (content width - view width, the view
    // being the ScrollRect's own rect) and is not clamped. A drag moves the content by delta.x; LateUpdate tracks the drag
    // velocity, then lets it decay (decelerationRate per second) while moving the content, and fires onValueChanged when the
    // content has moved.
    public class ScrollRect : MonoBehaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        public RectTransform content;
        public bool horizontal = true, vertical, inertia = true;
        public float decelerationRate = 0.135f;
        public Vector2 velocity;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        Vector3 prev;
        bool dragging;

        float Span => content == null ? 0 : content.sizeDelta.x * content.lossyScale.x
            - (transform is RectTransform r ? r.sizeDelta.x : 0) * transform.lossyScale.x;
        public float horizontalNormalizedPosition
        {
            get => Span <= 0 ? 0 : 0.5f - (content.position.x - transform.position.x) / Span;
            set
            {
                if (Span <= 0) return;
                Vector3 p = content.position;
                p.x = transform.position.x + Span * (0.5f - value);
                content.position = p;
            }
        }
        public Vector2 normalizedPosition => new Vector2(horizontalNormalizedPosition, 0);
        public void StopMovement() => velocity = Vector2.zero;

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (!isActiveAndEnabled) return;
            StopMovement();
            dragging = true;
        }
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (dragging && isActiveAndEnabled && horizontal && content != null) content.position += new Vector3(eventData.delta.x, 0, 0);
        }
        public virtual void OnEndDrag(PointerEventData eventData) => dragging = false;

        void OnEnable()
        {
            if (content != null) prev = content.localPosition;
        }
        void OnDisable() => dragging = false;
        void LateUpdate()
        {
            if (content == null) return;
            const float dt = 1 / 60f;
            if (!dragging && velocity.x != 0)
            {
                velocity.x = inertia ? velocity.x * Mathf.Pow(decelerationRate, dt) : 0;
                if (Mathf.Abs(velocity.x) < 1) velocity.x = 0;
                content.localPosition += new Vector3(velocity.x * dt, 0, 0);
            }
            if (dragging && inertia) velocity.x = Mathf.Lerp(velocity.x, (content.localPosition.x - prev.x) / dt, dt * 10);
            if (content.localPosition == prev) return;
            onValueChanged.Invoke(normalizedPosition);
            prev = content.localPosition;
        }
    }
}

namespace UnityEngine
{
    // A screen-space canvas: a root RectTransform kept at the screen centre with the screen's size, so that a UI
    // object's world position is its screen position in pixels (origin bottom-left).
    public sealed class Canvas : Behaviour
    {
        internal override void Init() => Fit();
        void Fit()
        {
            if (!(transform is RectTransform rt) || rt.parentT != null) return;
            rt.sizeDelta = new Vector2(Screen.width, Screen.height);
            rt.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        }
        internal static void FitAll()
        {
            foreach (GameObject g in EngineHost.roots)
                if (g.GetComponent(typeof(Canvas)) is Canvas c) c.Fit();
        }
    }
}
