using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>One output of a prelayer (height, colour, splat, tree, grass or object) and its filters.</summary>
[Serializable]
public class layer_class
{
	public layer_output_enum output;
	public prefilter_class prefilter = new prefilter_class();
	public float strength = 1f;
	public bool positionSeed;
	public bool nonOverlap;
	public List<Vector3> objects_placed = new List<Vector3>();
	public tree_output_class tree_output = new tree_output_class();
	public object_output_class object_output = new object_output_class();
}
