using UnityEngine;

/// <summary>
/// The cat: sits for a while, then strolls a short way in a random direction within a small
/// area around its start.
/// </summary>
public class MapViewCat : MonoBehaviour
{
    private float range = 120;
    private float speed = 30;
    private float startX;
    private float y;
    private float curX;
    private float dir;
    private float timer;

    void Awake()
    {
        var pos = ((RectTransform)transform).anchoredPosition;
        startX = curX = pos.x;
        y = pos.y;
        timer = Random.Range(1f, 3f);
    }

    void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            // Alternates between idling and walking.
            if (dir == 0)
            {
                dir = Random.Range(0, 2) == 0 ? -1 : 1;
                timer = Random.Range(1f, 3f);
            }
            else
            {
                dir = 0;
                timer = Random.Range(2f, 5f);
            }
        }
        if (dir == 0)
        {
            return;
        }
        curX = Mathf.Clamp(curX + dir * speed * Time.deltaTime, startX - range, startX + range);
        ((RectTransform)transform).anchoredPosition = new Vector2(curX, y);
        var scale = transform.localScale;
        scale.x = Mathf.Abs(scale.x) * dir;
        transform.localScale = scale;
    }
}
