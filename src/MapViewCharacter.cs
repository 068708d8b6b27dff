using UnityEngine;

/// <summary>
/// A figure on the map that walks back and forth around where it stands, facing its way and
/// pausing at each end.
/// </summary>
public class MapViewCharacter : MonoBehaviour
{
    private float range = 200;
    private float speed = 40;
    private float minX;
    private float maxX;
    private float curX;
    private float y;
    private bool moveLeft;
    private float waitTimer;

    void Awake()
    {
        var pos = ((RectTransform)transform).anchoredPosition;
        curX = pos.x;
        y = pos.y;
        minX = curX - range;
        maxX = curX + range;
        moveLeft = Random.Range(0, 2) == 0;
    }

    void Update()
    {
        if (waitTimer > 0)
        {
            waitTimer -= Time.deltaTime;
            return;
        }
        curX += (moveLeft ? -speed : speed) * Time.deltaTime;
        if (curX <= minX || curX >= maxX)
        {
            curX = Mathf.Clamp(curX, minX, maxX);
            moveLeft = !moveLeft;
            waitTimer = Random.Range(1f, 3f);
        }
        ((RectTransform)transform).anchoredPosition = new Vector2(curX, y);
        var scale = transform.localScale;
        scale.x = Mathf.Abs(scale.x) * (moveLeft ? -1 : 1);
        transform.localScale = scale;
    }
}
