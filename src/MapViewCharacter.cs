using UnityEngine;

public class MapViewCharacter : MonoBehaviour
{
}
