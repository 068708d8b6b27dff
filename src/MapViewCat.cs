using UnityEngine;

public class MapViewCat : MonoBehaviour
{
}
