using UnityEngine;

public class MapViewCarManager : MonoBehaviour
{
}
