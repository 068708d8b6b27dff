/*
 * Animates a UI cable car shuttling along its anchored X between 300 and 2800 at 50 units per
 * second. That is 50 seconds a crossing, with a 2 to 4 second pause at each end. Its pole rocks
 * between 0 and 8 degrees at 10 degrees per second. The body is kept 0.75 units below the pole's
 * end point.
 */
using UnityEngine;
using Game.XH;

/// <summary>
/// 镜头转换缆车
/// </summary>
public class MapViewCableCar : MonoBehaviour
{
    private float defaultY;
    private float minX = 300;
    private float maxX = 2800;
    //左移
    private bool moveLeft;
    private float speed = 50;
    private float curX;
    private bool isDown;
    private float angle;
    private float waitTimer;
    private Transform pole;
    private Transform polePoint;
    private Transform body;
    void Awake()
    {
        curX = ((RectTransform)transform).anchoredPosition.x;
        defaultY = ((RectTransform)transform).anchoredPosition.y;
        ((RectTransform)transform).anchoredPosition = new Vector3(curX, defaultY);
        // These children must exist. A missing Pole1/Pole2 makes the next Find throw.
        pole = transform.Find("Pole1/Pole2");
        polePoint = pole.Find("Point");
        body = transform.Find("Body");

    }

    void Update()
    {
        //等待
        if (waitTimer > 0)
        {
            waitTimer -= Time.deltaTime;
            return;
        }

        if (moveLeft)
        {
            curX -= Time.deltaTime * speed;
            if (curX <= minX)
            {
                curX = minX;
                // The int overload of Random.Range excludes the upper bound, so the pause is 2, 3
                // or 4 seconds.
                waitTimer = Random.Range(2, 5);
                moveLeft = !moveLeft;
            }
            ((RectTransform)transform).anchoredPosition = new Vector3(curX, defaultY);
        }
        else
        {
            curX += Time.deltaTime * speed;
            if (curX >= maxX)
            {
                curX = maxX;
                waitTimer = Random.Range(2, 5);
                moveLeft = !moveLeft;
            }
            ((RectTransform)transform).anchoredPosition = new Vector3(curX, defaultY);
        }


        if (isDown)
        {
            // From 0 the angle reaches the clamp of 8 after 0.8 seconds, then reverses.
            angle += Time.deltaTime * 10;
            if (angle >= 8)
            {
                angle = 8;
                isDown = !isDown;
            }
        }
        else
        {
            angle -= Time.deltaTime * 10;
            if (angle <= 0)
            {
                angle = 0;
                isDown = !isDown;
            }
        }
        XHTransform.SetLocalRotationZ(pole, angle);

        // The body is placed in world space after the pole is rotated, so it follows the swung
        // point.
        body.position = polePoint.position + new Vector3(0, -0.75f, 0);
    }
}
