using UnityEngine;
using Game.XH;

/// <summary>
/// The sun or the moon: bobs gently up and down and turns slowly.
/// </summary>
public class MapViewSunMoon : MonoBehaviour
{
    private float height = 10;
    private float bobSpeed = 1.5f;
    private float turnSpeed = 10;
    private float defaultY;
    private float timer;
    private float angle;

    void Awake()
    {
        defaultY = transform.localPosition.y;
    }

    void Update()
    {
        timer += Time.deltaTime;
        var pos = transform.localPosition;
        pos.y = defaultY + Mathf.Sin(timer * bobSpeed) * height;
        transform.localPosition = pos;
        angle = (angle + Time.deltaTime * turnSpeed) % 360;
        XHTransform.SetLocalRotationZ(transform, angle);
    }
}
