using System;
using UnityEngine;

/// <summary>The vertices of one terrain's mesh.</summary>
[Serializable]
public class vertex_class
{
	public Vector3[] vertices;
}
