using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A condition read at each point (height, steepness, slope direction, an image, random, a raw
/// heightmap, the terrain's current splat, a raycast...), shaped by its curve and combined into the
/// layer's value by output. For splat and grass layers it feeds prototype output_index; for colour
/// layers it adds its colour.
/// </summary>
[Serializable]
public class filter_class
{
	public condition_type_enum type;
	public condition_output_enum output;
	public AnimationCurve curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
	public float strength = 1f;
	public float range_start;
	public float range_end = 1f;
	public int max_count;
	public int output_index;
	public Color color = Color.white;
	public image_class preimage = new image_class();
	public string raw_file;
	public raw_mode_enum raw_mode;
	[NonSerialized]
	public float[,] raw_heights;
	public float cast_height = 1000f;
	public int layerMask = -1;
	public List<subfilter_class> subfilter = new List<subfilter_class>();
}
