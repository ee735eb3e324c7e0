using UnityEngine;

/// <summary>One traffic lane: the Waypoint children of its object, in order.</summary>
public class Waypoints_Holder : MonoBehaviour
{
	public Waypoint[] waypoints;

	private void Awake()
	{
		waypoints = GetComponentsInChildren<Waypoint>();
	}
}
