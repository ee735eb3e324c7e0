using System;
using System.Collections.Generic;

/// <summary>A tree's colour ranges and the curve that picks one by placement value.</summary>
[Serializable]
public class precolor_range_class
{
	public List<color_range_class> color_range = new List<color_range_class>();
	public animation_curve_class color_range_value = new animation_curve_class();
}
