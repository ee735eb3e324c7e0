using System;
using UnityEngine;

/// <summary>Turns placed objects by an image: black is 0 degrees, white a full turn.</summary>
[Serializable]
public class rotation_map_class
{
	public bool active;
	public image_class preimage = new image_class();

	public float calc_rotation(Color pixel)
	{
		return (pixel.r + pixel.g + pixel.b) / 3f * 360f;
	}
}
