using UnityEngine;

/// <summary>
/// Distance and signed turn on the XZ plane from a position and heading (degrees, 0 along +Z) to a
/// goal: angleXZ is how far to turn, -180 to 180, positive to the right.
/// </summary>
public class Param2Point
{
	public float distanceXZ;
	public float angleXZ;

	public void calculParam(Vector3 position, Vector3 goal, float heading)
	{
		float dx = goal.x - position.x;
		float dz = goal.z - position.z;
		distanceXZ = Mathf.Sqrt(dx * dx + dz * dz);
		float turn = (float)System.Math.Atan2(dx, dz) * Mathf.Rad2Deg - heading;
		angleXZ = turn - 360f * Mathf.Floor((turn + 180f) / 360f);
	}
}
