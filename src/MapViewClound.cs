using UnityEngine;

/// <summary>
/// A cloud drifting right across its parent; past the right edge it comes back in on the left.
/// </summary>
public class MapViewClound : MonoBehaviour
{
    private float speed;
    private float halfWidth;

    void Awake()
    {
        speed = Random.Range(10f, 25f);
        halfWidth = ((RectTransform)transform.parent).sizeDelta.x / 2 + ((RectTransform)transform).sizeDelta.x / 2;
    }

    void Update()
    {
        var pos = transform.localPosition;
        pos.x += speed * Time.deltaTime;
        if (pos.x > halfWidth)
        {
            pos.x = -halfWidth;
        }
        transform.localPosition = pos;
    }
}
