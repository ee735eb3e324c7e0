using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An object layer's objects, the curve that picks one by filter value, the group's scale, and the
/// placed positions and rotations that group rotation lines up with.
/// </summary>
[Serializable]
public class object_output_class
{
	public List<object_class> @object = new List<object_class>();
	public animation_curve_class object_value = new animation_curve_class();
	public float scale = 1f;
	public bool group_rotation;
	public bool group_rotation_steps;
	public Vector3 group_rotation_step;
	public float min_distance_x_rot;
	public float min_distance_z_rot;
	public List<Vector3> objects_placed = new List<Vector3>();
	public List<Vector3> objects_placed_rot = new List<Vector3>();
	public int placed;
	public placed_reference_class placed_reference;
}
