using UnityEngine;

public class MapViewClound : MonoBehaviour
{
}
