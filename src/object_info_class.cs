using System;
using UnityEngine;

/// <summary>The candidate that check_object_distance tests against earlier placements.</summary>
[Serializable]
public class object_info_class
{
	public Vector3 position;
	public Vector3 rotation;
	public Vector3 min_distance;
	public rotation_mode_enum distance_rotation;
	public distance_mode_enum distance_mode;
}
