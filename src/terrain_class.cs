using System;
using UnityEngine;

/// <summary>
/// One terrain of the list: its Terrain, the area it generates, where it lies, how its maps convert
/// to world units, its neighbours and the buffers a scan fills.
/// </summary>
[Serializable]
public class terrain_class
{
	public Terrain terrain;
	public string name;
	public bool active = true;
	public int index;
	public int index_old;
	public area_class prearea = new area_class();
	public Rect rect;
	public Vector3 size;
	public float heightmap_resolution;
	public float splatmap_resolution;
	public float detail_resolution;
	public Vector2 heightmap_conversion;
	public Vector2 splatmap_conversion;
	public Vector2 detailmap_conversion;
	/// <summary>[0] below (y-), [1] right (x+), [2] above (y+), [3] left (x-); null at an edge.</summary>
	public terrain_class[] neighbors = new terrain_class[4];
	public neighbor_class neighbor = new neighbor_class();
	public Vector2 tiles = new Vector2(1f, 1f);
	public float tile_x;
	public float tile_z;
	public GameObject objectParent;
	public Component rtp_script;
	public bool on_row;

	public int color_length;
	public float[] color;
	public float[] color_layer;
	public int splat_length;
	public float[] splat;
	public float[] splat_calc;
	public float[] splat_layer;
	public float[] grass;
	public Texture2D[] splat_alpha;
	public Texture2D ColorGlobal;
}
