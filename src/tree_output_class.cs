using System;
using System.Collections.Generic;

/// <summary>A tree layer's trees, the curve that picks one by filter value, and the group's scale.</summary>
[Serializable]
public class tree_output_class
{
	public List<tree_class> tree = new List<tree_class>();
	public animation_curve_class tree_value = new animation_curve_class();
	public float scale = 1f;
	public int placed;
	public placed_reference_class placed_reference;
}
