using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One tree of a tree layer: its prototype, size range, spacing, raycast and colour settings, and
/// how many it placed.
/// </summary>
[Serializable]
public class tree_class
{
	public int prototypeindex;
	public prefilter_class prefilter = new prefilter_class();
	public float height_start = 1f;
	public float height_end = 2f;
	public float width_start = 1f;
	public float width_end = 2f;
	public float unlink;
	public bool random_position;
	public float height;
	public distance_level_enum distance_level;
	public Vector3 min_distance;
	public bool distance_include_scale;
	public bool distance_include_scale_group;
	public rotation_mode_enum distance_rotation_mode;
	public distance_mode_enum distance_mode;
	public List<Vector3> objects_placed = new List<Vector3>();
	public bool raycast;
	public raycast_mode_enum raycast_mode;
	public float cast_height;
	public float ray_radius;
	public Vector3 ray_direction = new Vector3(0f, -1f, 0f);
	public float ray_length;
	public int layerMask;
	public precolor_range_class precolor_range = new precolor_range_class();
	public int placed;
	public placed_reference_class placed_reference;
}
