using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The materials a placed object is given, and per material how many objects went under the current
/// combine parent.
/// </summary>
[Serializable]
public class object_material_class
{
	public bool active;
	public List<Material> material = new List<Material>();
	public int[] combine_count = new int[1];
	public GameObject[] combine_parent = new GameObject[1];

	/// <summary>Gives the object one of the materials, drawn at random when there are several, and returns its index.</summary>
	public int set_material(GameObject placed, int index)
	{
		if (material.Count > 1)
		{
			index = UnityEngine.Random.Range(0, material.Count);
		}
		MeshRenderer renderer = placed.GetComponent<MeshRenderer>();
		if (renderer != null && material.Count > 0)
		{
			renderer.material = material[index];
		}
		return index;
	}
}
