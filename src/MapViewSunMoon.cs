using UnityEngine;

public class MapViewSunMoon : MonoBehaviour
{
}
