using System;
using UnityEngine;

/// <summary>A range a tree colour is drawn from.</summary>
[Serializable]
public class color_range_class
{
	public Color color_start = Color.white;
	public Color color_end = Color.white;
}
