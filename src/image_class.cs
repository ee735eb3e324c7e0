using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Images a filter or rotation map reads: one per terrain (Terrain), one over all terrains
/// (MultiTerrain), or one over area (Area). select_image_prelayer picks current_image.
/// </summary>
[Serializable]
public class image_class
{
	public List<Texture2D> image = new List<Texture2D>();
	public image_mode_enum image_mode;
	public Rect area;
	public Texture2D current_image;
}
