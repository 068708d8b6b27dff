// Stand-in for UnityEngine.UI: Graphic, Image, Text, Button, ScrollRect, InputField (state only; no drawing).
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

    public class Button : MonoBehaviour { }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }

    // The normalized position maps the content's centre across (content width - view width) and is not clamped;
    // onValueChanged fires from LateUpdate when the content has moved. Phase 2: inertia and elastic spring-back.
    public class ScrollRect : MonoBehaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        public RectTransform content;
        public bool horizontal = true, vertical;
        public Vector2 velocity;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        Vector3 prev;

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

        public virtual void OnBeginDrag(PointerEventData eventData) => StopMovement();
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (horizontal && content != null) content.position += new Vector3(eventData.delta.x, 0, 0);
        }
        public virtual void OnEndDrag(PointerEventData eventData) { }

        void OnEnable()
        {
            if (content != null) prev = content.localPosition;
        }
        void LateUpdate()
        {
            if (content == null || content.localPosition == prev) return;
            prev = content.localPosition;
            onValueChanged.Invoke(normalizedPosition);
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
