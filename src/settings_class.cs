using System;
using UnityEngine;

/// <summary>Generation settings: terrains or meshes, slope and height scaling, grass density, output targets.</summary>
[Serializable]
public class settings_class
{
	public bool showTerrains = true;
	public int smooth_angle = 1;
	public float round_angle = 1f;
	public float global_degree_strength = 1f;
	public float global_degree_level;
	public float global_height_strength = 1f;
	public float global_height_level;
	public float grass_density = 1f;
	public bool parentObjectsTerrain;
	public bool colormap;
	public bool colormap_auto_assign;
	public bool normalmap_auto_assign;
	public bool direct_colormap;
	public Material mesh_material;
}
