using UnityEngine;

/// <summary>A point of a traffic lane; its holder lists them in order.</summary>
public class Waypoint : MonoBehaviour
{
}
