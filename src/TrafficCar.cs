using UnityEngine;

/// <summary>A traffic car: drives from its waypoint to the next ones of its lane, round and round.</summary>
public class TrafficCar : MonoBehaviour
{
	public Waypoints_Holder wayHolder;
	public int CurrentWayPoint;
	public float speed = 10f;
	public float reachDistance = 1f;

	private void Update()
	{
		Vector3 target = wayHolder.waypoints[CurrentWayPoint].transform.position;
		Vector3 toTarget = target - transform.position;
		if (toTarget.magnitude <= reachDistance)
		{
			CurrentWayPoint = (CurrentWayPoint + 1) % wayHolder.waypoints.Length;
			return;
		}
		transform.LookAt(target);
		transform.position += toTarget.normalized * Mathf.Min(speed * Time.deltaTime, toTarget.magnitude);
	}
}
