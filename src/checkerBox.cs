using UnityEngine;

/// <summary>
/// A trigger box on the moving checker: the first waypoint that enters it becomes its spawn point,
/// with the lane (nholder) and the waypoint (nWay) counted from 1.
/// </summary>
public class checkerBox : MonoBehaviour
{
	public Waypoint SpawnPoint;
	public int nholder;
	public int nWay;

	private void OnTriggerEnter(Collider other)
	{
		Waypoint point = other.GetComponent<Waypoint>();
		if (point == null || SpawnPoint != null) return;
		Transform holder = point.transform.parent;
		for (int i = 0; i < holder.parent.childCount; i++)
		{
			if (holder.parent.GetChild(i) == holder) nholder = i + 1;
		}
		nWay = System.Array.IndexOf(holder.GetComponent<Waypoints_Holder>().waypoints, point) + 1;
		SpawnPoint = point;
	}

	public void DeleteOldPoints()
	{
		SpawnPoint = null;
		nholder = 0;
		nWay = 0;
	}
}
