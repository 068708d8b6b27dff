using UnityEngine;

/// <summary>
/// Drives the cars under this object across its width: each car goes the way its x scale points
/// (negative is left) and comes back in at the other side after a short wait.
/// </summary>
public class MapViewCarManager : MonoBehaviour
{
    private float speed = 150;
    private float halfWidth;
    private Transform[] cars;
    private float[] waitTimers;

    void Awake()
    {
        halfWidth = ((RectTransform)transform).sizeDelta.x / 2;
        cars = new Transform[transform.childCount];
        for (var i = 0; i < cars.Length; i++)
        {
            cars[i] = transform.GetChild(i);
        }
        waitTimers = new float[cars.Length];
    }

    void Update()
    {
        for (var i = 0; i < cars.Length; i++)
        {
            if (waitTimers[i] > 0)
            {
                waitTimers[i] -= Time.deltaTime;
                continue;
            }
            var car = cars[i];
            var dir = car.localScale.x < 0 ? -1 : 1;
            var pos = car.localPosition;
            pos.x += dir * speed * Time.deltaTime;
            if (pos.x * dir > halfWidth)
            {
                pos.x = -dir * halfWidth;
                waitTimers[i] = Random.Range(1f, 4f);
            }
            car.localPosition = pos;
        }
    }
}
