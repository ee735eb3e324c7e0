using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One object of an object layer: the prefab (object1), where and how it is placed, turned and
/// scaled, spacing and raycast checks, combining, and the child prelayer it may start.
/// </summary>
[Serializable]
public class object_class
{
	public GameObject object1;
	public GameObject object2;
	public Transform parent;
	public bool place_maximum;
	public int place_max;
	public int placed;
	public int placed_prelayer;
	public placed_reference_class placed_reference;
	public Vector3 position_start;
	public Vector3 position_end;
	public bool random_position;
	public bool terrain_rotate;
	public bool terrain_height = true;
	public rotation_map_class rotation_map = new rotation_map_class();
	public Vector3 rotation_start;
	public Vector3 rotation_end;
	public Vector3 parent_rotation;
	public bool look_at_parent;
	public Transform lookAtObject;
	public bool rotation_steps;
	public Vector3 rotation_step;
	public Vector3 scale_start = new Vector3(1f, 1f, 1f);
	public Vector3 scale_end = new Vector3(2f, 2f, 2f);
	public float unlink_y;
	public float unlink_z;
	public bool includeScale;
	public bool pivot_center;
	public float sphereOverlapRadius;
	public float sphereOverlapHeight;
	public float slopeY;
	public bool raycast;
	public raycast_mode_enum raycast_mode;
	public float cast_height;
	public float ray_radius;
	public Vector3 ray_direction = new Vector3(0f, -1f, 0f);
	public float ray_length;
	public int layerMask;
	public distance_level_enum distance_level;
	public Vector3 min_distance;
	public bool distance_include_scale;
	public bool distance_include_scale_group;
	public rotation_mode_enum distance_rotation_mode;
	public distance_mode_enum distance_mode;
	public List<Vector3> objects_placed = new List<Vector3>();
	public bool objectStream;
	public object_material_class object_material = new object_material_class();
	public bool combine;
	public bool combine_total;
	public int mesh_combine = 255;
	public string combine_parent_name = "";
	public bool prelayer_created;
	public int prelayer_index;
}
