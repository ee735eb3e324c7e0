using System;
using UnityEngine;

/// <summary>
/// The area a prelayer or terrain generates over, and the step between the points it samples.
/// </summary>
[Serializable]
public class area_class
{
	public bool active;
	public resolution_mode_enum resolution_mode;
	public Rect area;
	public Rect area_old;
	public Vector2 step = new Vector2(1f, 1f);
	public Vector2 step_old;
	public float resolution;
	public int tree_resolution = 32;
	public int object_resolution = 32;
	public bool rotation_active;
	public Vector2 center;
	public Vector3 rotation;

	/// <summary>
	/// Snaps the edges of rect to the nearest multiples of the step into area. Example: with a step
	/// of 2, xMin 3.3 becomes 4 and xMax 9.7 becomes 10.
	/// </summary>
	public void round_area_to_step(Rect rect)
	{
		area.xMin = Mathf.Round(rect.xMin / step.x) * step.x;
		area.yMin = Mathf.Round(rect.yMin / step.y) * step.y;
		area.xMax = Mathf.Round(rect.xMax / step.x) * step.x;
		area.yMax = Mathf.Round(rect.yMax / step.y) * step.y;
	}
}
