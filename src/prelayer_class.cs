using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A group of layers generated over one area. Prelayer 0 covers the terrains; the others are child
/// areas generated around placed objects. x, y and break_x_value keep the scan position between calls.
/// </summary>
[Serializable]
public class prelayer_class
{
	public int index;
	public area_class prearea = new area_class();
	public List<layer_class> layer = new List<layer_class>();
	/// <summary>Every layer, kept once a run leaves out from layer those whose output is off.</summary>
	public List<layer_class> layer_all;
	public List<Vector3> objects_placed = new List<Vector3>();
	public int count_terrain;
	public float x;
	public float y;
	public float counter_y;
	public float break_x_value;
}
