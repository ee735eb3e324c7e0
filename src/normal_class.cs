using System;
using UnityEngine;

/// <summary>A mesh vertex's normal and tangent.</summary>
[Serializable]
public class normal_class
{
	public Vector3 normal;
	public Vector4 tangent;
}
