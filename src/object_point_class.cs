using System;
using UnityEngine;

/// <summary>A placed object and where it stands on the XZ plane.</summary>
[Serializable]
public class object_point_class
{
	public Vector2 position;
	public GameObject @object;

	public object_point_class(Vector2 position, GameObject placed)
	{
		this.position = position;
		@object = placed;
	}
}
