using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public partial class terraincomposer_save : MonoBehaviour
{
	// Outputs
	public bool heightmap_output;
	public bool color_output;
	public bool splat_output;
	public bool tree_output;
	public bool grass_output;
	public bool object_output;
	public bool only_heightmap;
	public bool heightmap_output_layer;
	public bool world_output;
	public bool button_export;
	public bool measure_normal;

	// Run state
	public List<prelayer_class> prelayers = new List<prelayer_class>();
	public prelayer_class prelayer;
	public List<int> prelayer_stack = new List<int>();
	public List<terrain_class> terrains = new List<terrain_class>();
	public terrain_class preterrain;
	public List<filter_class> filter = new List<filter_class>();
	public settings_class settings = new settings_class();
	public terraincomposer_save script_base;
	public int seed = 10;
	public bool generate;
	public bool generate_world_mode;
	public bool generate_pause;
	public bool generate_error;
	public bool generateDone;
	public int generate_export;
	public bool area_stack_enabled;
	public int generate_speed;
	public float target_frame = 30f;
	public float frames;
	public float generate_time;
	public float generate_time_start;
	public float auto_speed_time;
	public float generate_call_time;
	public bool break_x;
	public int row_object_count;
	public int tree_number;

	// Meshes
	public List<mesh_class> meshes = new List<mesh_class>();
	public mesh_class premesh;
	public mesh_class meshes_area = new mesh_class();
	public mesh_measure_class mesh_measure = new mesh_measure_class();
	public float meshes_heightscale = 1f;
	public int meshes_layer;
	public float object_resolution = 1f;
	public float resolution;

	// The point being generated
	public float local_x;
	public float local_y;
	public float local_x_rot;
	public float local_y_rot;
	public float layer_x;
	public float layer_y;
	public float degree;
	public float height;
	public float height_interpolated;
	public Vector3 normal;
	public float random_range;
	public float random_range2;
	public int map_x;
	public int map_y;
	public int detailmap_x;
	public int detailmap_y;
	public int heightmap_x;
	public int heightmap_y;
	public int heightmap_x_old;
	public int heightmap_y_old;
	public int count_value;
	public bool overlap;
	public bool place;
	public Vector3 position;
	public Vector3 scale;
	public RaycastHit hit;
	public int layerHit;
	public layer_class current_layer;
	public float filter_value;
	public float filter_strength;
	public float subfilter_value;

	// What a run fills
	public float[,] heights;
	public detail_class[] grass_detail;
	public int grass_resolution_old;
	public int colormap_resolution;
	public List<TreeInstance> tree_instances = new List<TreeInstance>();
	public Color tree_color = Color.white;
	public List<Vector3> objects_placed = new List<Vector3>();
	public object_info_class object_info = new object_info_class();
	public List<object_point_class> pointsRange = new List<object_point_class>();
	public List<GameObject> placedObjects = new List<GameObject>();
	public GameObject Combine_Children;

	// Export
	public Texture2D export_texture;
	public byte[] export_bytes;
	public string export_file = "export";
	public string export_name;
	public int byte_hi;
	public int byte_lo;

	// Tiles
	public Vector2 terrainTiles = new Vector2(1f, 1f);
	public Vector2 terrainInstances;
	public int terrain_instances;
	public int terrain_tiles;

	public GameObject RTP_LODmanager1;
	public Component rtpLod_script;

	/// <summary>
	/// Gives each terrain one texture per four splats, plus one for the colour map, starting from the
	/// terrain's alphamaps, and a global colour map.
	/// </summary>
	public virtual void assign_all_terrain_splat_alpha()
	{
		for (int i = 0; i < terrains.Count; i++)
		{
			TerrainData data = terrains[i].terrain.terrainData;
			int res = data.alphamapResolution;
			float[,,] maps = data.GetAlphamaps(0, 0, res, res);
			terrains[i].splat_alpha = new Texture2D[(data.alphamapLayers + 3) / 4 + 1];
			for (int t = 0; t < terrains[i].splat_alpha.Length; t++)
			{
				terrains[i].splat_alpha[t] = new Texture2D(res, res);
				for (int y = 0; y < res; y++)
				{
					for (int x = 0; x < res; x++)
					{
						Color pixel = new Color(0f, 0f, 0f, 0f);
						for (int channel = 0; channel < 4; channel++)
						{
							if (t * 4 + channel < data.alphamapLayers) pixel[channel] = maps[y, x, t * 4 + channel];
						}
						terrains[i].splat_alpha[t].SetPixel(x, y, pixel);
					}
				}
			}
			int colormap = colormap_resolution > 0 ? colormap_resolution : res;
			terrains[i].ColorGlobal = new Texture2D(colormap, colormap);
		}
	}

	/// <summary>
	/// Reads each terrain's place, rect and size from its Terrain, how one sample of each map
	/// converts to world units, its tile in the grid and its neighbours on each side.
	/// </summary>
	public virtual void get_terrains_position()
	{
		float min_x = float.MaxValue;
		float min_z = float.MaxValue;
		for (int i = 0; i < terrains.Count; i++)
		{
			terrain_class t = terrains[i];
			TerrainData data = t.terrain.terrainData;
			Vector3 p = t.terrain.transform.position;
			t.index = i;
			t.name = t.terrain.name;
			t.objectParent = t.terrain.gameObject;
			t.size = data.size;
			t.rect = new Rect(p.x, p.z, data.size.x, data.size.z);
			t.heightmap_conversion = new Vector2(data.size.x / (data.heightmapResolution - 1), data.size.z / (data.heightmapResolution - 1));
			t.splatmap_conversion = new Vector2(data.size.x / (data.alphamapResolution - 1), data.size.z / (data.alphamapResolution - 1));
			t.detailmap_conversion = new Vector2(data.size.x / (data.detailResolution - 1), data.size.z / (data.detailResolution - 1));
			min_x = Mathf.Min(min_x, t.rect.x);
			min_z = Mathf.Min(min_z, t.rect.y);
		}
		Vector2 tiles = new Vector2(1f, 1f);
		foreach (terrain_class t in terrains)
		{
			t.tile_x = Mathf.Round((t.rect.x - min_x) / t.rect.width);
			t.tile_z = Mathf.Round((t.rect.y - min_z) / t.rect.height);
			tiles = new Vector2(Mathf.Max(tiles.x, t.tile_x + 1f), Mathf.Max(tiles.y, t.tile_z + 1f));
			t.neighbors = new terrain_class[4];
			t.neighbor.left = -1;
			foreach (terrain_class other in terrains)
			{
				bool row = Mathf.Abs(other.rect.y - t.rect.y) < 0.01f;
				bool column = Mathf.Abs(other.rect.x - t.rect.x) < 0.01f;
				if (column && Mathf.Abs(other.rect.yMax - t.rect.yMin) < 0.01f) t.neighbors[0] = other;
				if (row && Mathf.Abs(other.rect.xMin - t.rect.xMax) < 0.01f) t.neighbors[1] = other;
				if (column && Mathf.Abs(other.rect.yMin - t.rect.yMax) < 0.01f) t.neighbors[2] = other;
				if (row && Mathf.Abs(other.rect.xMax - t.rect.xMin) < 0.01f)
				{
					t.neighbors[3] = other;
					t.neighbor.left = other.index;
				}
			}
		}
		foreach (terrain_class t in terrains) t.tiles = tiles;
	}

	/// <summary>
	/// The step is one sample of the map the resolution mode names, in world units (Units: one unit;
	/// Custom keeps the step as set); resolution is the samples across the area.
	/// </summary>
	public virtual void set_area_resolution(terrain_class preterrain1, area_class prearea)
	{
		TerrainData data = preterrain1.terrain.terrainData;
		float samples = 0f;
		switch (prearea.resolution_mode)
		{
			case resolution_mode_enum.Heightmap: samples = data.heightmapResolution - 1; break;
			case resolution_mode_enum.Splatmap: samples = data.alphamapResolution - 1; break;
			case resolution_mode_enum.Colormap: samples = colormap_resolution - 1; break;
			case resolution_mode_enum.Detailmap: samples = data.detailResolution - 1; break;
			case resolution_mode_enum.Tree: samples = prearea.tree_resolution; break;
			case resolution_mode_enum.Object: samples = prearea.object_resolution; break;
			case resolution_mode_enum.Units: prearea.step = new Vector2(1f, 1f); break;
		}
		if (samples > 0f)
		{
			prearea.step = new Vector2(data.size.x / samples, data.size.z / samples);
		}
		prearea.resolution = Mathf.Round(prearea.area.width / prearea.step.x) + 1f;
	}

	/// <summary>Gives every tree, object and output that will count placements a reference to count into.</summary>
	public virtual void link_placed_reference()
	{
		foreach (prelayer_class p in prelayers)
		{
			foreach (layer_class layer in p.layer)
			{
				if (layer.tree_output.placed_reference == null) layer.tree_output.placed_reference = new placed_reference_class();
				if (layer.object_output.placed_reference == null) layer.object_output.placed_reference = new placed_reference_class();
				foreach (tree_class tree in layer.tree_output.tree)
				{
					if (tree.placed_reference == null) tree.placed_reference = new placed_reference_class();
				}
				foreach (object_class o in layer.object_output.@object)
				{
					if (o.placed_reference == null) o.placed_reference = new placed_reference_class();
				}
			}
		}
	}

	/// <summary>
	/// Prepares prelayer index for a run and, through the objects that start them, its child
	/// prelayers. The command codes are explained nowhere; each runs the step named here:
	/// (slv) layer values: placed counts of the outputs back to 0;
	/// (ocr) object count reset: each object's placed and placed-this-run counts back to 0;
	/// (asr) area step reset: step_old from the step, and a child area's template (area_old and step_old, taken once) and scan position;
	/// (cpo) clear placed objects: every spacing list, and the trees and objects of the last run;
	/// (eho) enable heightmap output: heightmap_output_layer when some layer outputs heights;
	/// (cmn) combine: one combine count and parent per material of each object;
	/// (ed) enabled: only the layers whose output is on take part, the others wait in layer_all;
	/// (gfc) filter conditions: measure_normal when a Direction filter of a layer that takes part (or of its trees) needs the normal.
	/// (ias) and (st) prepare nothing this generation reads, so they are left out.
	/// </summary>
	public virtual void loop_prelayer(string command, int index, bool child)
	{
		prelayer_class p = prelayers[index];
		p.index = index;
		if (!child && command.Contains("(eho)")) heightmap_output_layer = false;
		if (!child && command.Contains("(gfc)")) measure_normal = false;
		if (command.Contains("(ed)"))
		{
			bool[] on = { heightmap_output, color_output, splat_output, tree_output, grass_output, object_output };
			if (p.layer_all == null) p.layer_all = new List<layer_class>(p.layer);
			p.layer = p.layer_all.FindAll(l => on[(int)l.output]);
		}
		if (!child && command.Contains("(cpo)"))
		{
			objects_placed.Clear();
			tree_instances.Clear();
			placedObjects.Clear();
			pointsRange.Clear();
		}
		if (command.Contains("(asr)"))
		{
			if (!child || p.prearea.area_old.width == 0f) p.prearea.step_old = p.prearea.step;
			if (child)
			{
				if (p.prearea.area_old.width == 0f) p.prearea.area_old = p.prearea.area;
				p.prearea.rotation_active = false;
				p.break_x_value = 0f;
			}
		}
		if (command.Contains("(cpo)")) p.objects_placed.Clear();
		foreach (layer_class layer in p.layer)
		{
			if (command.Contains("(eho)") && layer.output == layer_output_enum.height) heightmap_output_layer = true;
			if (command.Contains("(gfc)"))
			{
				List<int> used = new List<int>(layer.prefilter.filter_index);
				foreach (tree_class tree in layer.tree_output.tree) used.AddRange(tree.prefilter.filter_index);
				if (used.Exists(i => filter[i].type == condition_type_enum.Direction || filter[i].subfilter.Exists(s => s.type == condition_type_enum.Direction))) measure_normal = true;
			}
			if (command.Contains("(slv)"))
			{
				layer.tree_output.placed = 0;
				layer.object_output.placed = 0;
			}
			if (command.Contains("(cpo)"))
			{
				layer.objects_placed.Clear();
				layer.object_output.objects_placed.Clear();
				layer.object_output.objects_placed_rot.Clear();
				foreach (tree_class tree in layer.tree_output.tree) tree.objects_placed.Clear();
			}
			foreach (object_class o in layer.object_output.@object)
			{
				if (command.Contains("(ocr)")) o.placed = o.placed_prelayer = 0;
				if (command.Contains("(cpo)")) o.objects_placed.Clear();
				if (command.Contains("(cmn)"))
				{
					int materials = Mathf.Max(1, o.object_material.material.Count);
					o.object_material.combine_count = new int[materials];
					o.object_material.combine_parent = new GameObject[materials];
				}
				if (o.prelayer_created && o.prelayer_index > index) loop_prelayer(command, o.prelayer_index, true);
			}
		}
	}

	/// <summary>
	/// Moves prelayer.count_terrain to the next active terrain, from the first one when first is set;
	/// false when none is left.
	/// </summary>
	public virtual bool find_terrain(bool first)
	{
		if (first) prelayer.count_terrain = 0;
		while (prelayer.count_terrain < terrains.Count && !terrains[prelayer.count_terrain].active) prelayer.count_terrain++;
		return prelayer.count_terrain < terrains.Count;
	}

	/// <summary>
	/// Reads the raw heightmap of every RawHeightmap filter: square, 16 bits a sample, low byte first
	/// (Windows) or high byte first (Mac), kept 0..1 with row 0 at the terrain's y 0.
	/// </summary>
	public virtual void load_raw_heightmaps()
	{
		foreach (filter_class f in filter)
		{
			if (f.type != condition_type_enum.RawHeightmap) continue;
			byte[] bytes = File.ReadAllBytes(f.raw_file);
			int res = (int)Math.Sqrt(bytes.Length / 2);
			f.raw_heights = new float[res, res];
			for (int i = 0; i < res * res; i++)
			{
				int first = bytes[i * 2];
				int second = bytes[i * 2 + 1];
				int sample = f.raw_mode == raw_mode_enum.Windows ? second * 256 + first : first * 256 + second;
				f.raw_heights[i / res, i % res] = sample / 65535f;
			}
		}
	}

	/// <summary>A tree map can be written when some terrain has tree prototypes.</summary>
	public virtual bool check_treemap()
	{
		return terrains.Exists(t => t.terrain.terrainData.treePrototypes.Length > 0);
	}

	/// <summary>A grass map can be written when some terrain has detail prototypes.</summary>
	public virtual bool check_grassmap()
	{
		return terrains.Exists(t => t.terrain.terrainData.detailPrototypes.Length > 0);
	}

	/// <summary>
	/// Picks the image each filter and each of the prelayer's rotation maps reads for the terrain
	/// being generated: its own in Terrain mode, the first otherwise.
	/// </summary>
	public virtual void select_image_prelayer()
	{
		List<image_class> images = filter.ConvertAll(f => f.preimage);
		foreach (layer_class layer in prelayer.layer)
		{
			foreach (object_class o in layer.object_output.@object) images.Add(o.rotation_map.preimage);
		}
		foreach (image_class image in images)
		{
			if (image.image.Count == 0) continue;
			image.current_image = image.image[image.image_mode == image_mode_enum.Terrain ? Mathf.Min(preterrain.index, image.image.Count - 1) : 0];
		}
	}

	/// <summary>
	/// The pixel under terrain-local (x, y), the image spanning this terrain (Terrain), all
	/// terrains (MultiTerrain) or its own world area (Area).
	/// </summary>
	public virtual Color get_image_pixel(image_class preimage, float x, float y)
	{
		Texture2D image = preimage.current_image;
		Rect span = preterrain.rect;
		if (preimage.image_mode == image_mode_enum.Area) span = preimage.area;
		else if (preimage.image_mode == image_mode_enum.MultiTerrain)
		{
			foreach (terrain_class t in terrains)
			{
				span.xMin = Mathf.Min(span.xMin, t.rect.xMin);
				span.yMin = Mathf.Min(span.yMin, t.rect.yMin);
				span.xMax = Mathf.Max(span.xMax, t.rect.xMax);
				span.yMax = Mathf.Max(span.yMax, t.rect.yMax);
			}
		}
		float u = (x + preterrain.rect.x - span.x) / span.width;
		float v = (y + preterrain.rect.y - span.y) / span.height;
		return image.GetPixel(Mathf.RoundToInt(u * (image.width - 1)), Mathf.RoundToInt(v * (image.height - 1)));
	}

	/// <summary>
	/// (x, y) turned by rotation_y degrees about (center_x, center_y), as a Y rotation turns the XZ
	/// plane: 90 degrees takes +y to +x.
	/// </summary>
	public virtual Vector2 calc_rotation_pixel(float x, float y, float center_x, float center_y, float rotation_y)
	{
		double angle = rotation_y * Mathf.Deg2Rad;
		float cos = (float)Math.Cos(angle);
		float sin = (float)Math.Sin(angle);
		float dx = x - center_x;
		float dy = y - center_y;
		return new Vector2(center_x + dx * cos + dy * sin, center_y - dx * sin + dy * cos);
	}

	/// <summary>
	/// Runs one filter at world point (x, y): its condition through its curve is combined into
	/// filter_value by the filter's output, times its strength, which also scales filter_strength.
	/// The plain value, shaped by the subfilters, becomes subfilter_value. Splat, colour and grass
	/// layers add the filter's share to the terrain's buffers.
	/// </summary>
	public virtual void calc_filter_value(filter_class filter1, float y, float x)
	{
		float value = filter1.curve.Evaluate(calc_condition(filter1, filter1.type, y, x));
		float share = value * filter1.strength;
		switch (filter1.output)
		{
			case condition_output_enum.add: filter_value += share; break;
			case condition_output_enum.subtract: filter_value -= share; break;
			case condition_output_enum.change: filter_value = share; break;
			case condition_output_enum.multiply: filter_value *= share; break;
			case condition_output_enum.divide: filter_value /= share; break;
			case condition_output_enum.difference: filter_value = Mathf.Abs(filter_value - share); break;
			case condition_output_enum.average: filter_value = (filter_value + share) / 2f; break;
			case condition_output_enum.max: filter_value = Mathf.Max(filter_value, share); break;
			case condition_output_enum.min: filter_value = Mathf.Min(filter_value, share); break;
		}
		filter_strength *= filter1.strength;

		subfilter_value = value;
		foreach (subfilter_class sub in filter1.subfilter)
		{
			float sub_value = sub.curve.Evaluate(calc_condition(filter1, sub.type, y, x));
			float combined = sub_value;
			switch (sub.output)
			{
				case subfilter_output_enum.max: combined = Mathf.Max(subfilter_value, sub_value); break;
				case subfilter_output_enum.min: combined = Mathf.Min(subfilter_value, sub_value); break;
				case subfilter_output_enum.average: combined = (subfilter_value + sub_value) / 2f; break;
				case subfilter_output_enum.add: combined = subfilter_value + sub_value; break;
				case subfilter_output_enum.subtract: combined = subfilter_value - sub_value; break;
			}
			float t = sub.mode == subfilter_mode_enum.lerp ? sub_value : sub.strength;
			if (sub.mode == subfilter_mode_enum.smooth) t = t * t * (3f - 2f * t);
			subfilter_value += (combined - subfilter_value) * t;
		}

		if (current_layer.output == layer_output_enum.splat) preterrain.splat[filter1.output_index] += share;
		else if (current_layer.output == layer_output_enum.grass) preterrain.grass[filter1.output_index] += share;
		else if (current_layer.output == layer_output_enum.color)
		{
			for (int i = 0; i < 3; i++) preterrain.color[i] += filter1.color[i] * share;
		}
	}

	/// <summary>The condition's input, mostly 0..1, at world point (x, y) of the terrain being generated.</summary>
	public virtual float calc_condition(filter_class filter1, condition_type_enum type, float y, float x)
	{
		switch (type)
		{
			case condition_type_enum.Height: return height;
			case condition_type_enum.Steepness: return degree / 90f;
			case condition_type_enum.Direction: return ((float)Math.Atan2(normal.x, normal.z) * Mathf.Rad2Deg + 360f) % 360f / 360f;
			case condition_type_enum.Image:
				Color pixel = get_image_pixel(filter1.preimage, local_x_rot, local_y_rot);
				return (pixel.r + pixel.g + pixel.b) / 3f;
			case condition_type_enum.Random: return UnityEngine.Random.value;
			case condition_type_enum.RandomRange: return UnityEngine.Random.Range(filter1.range_start, filter1.range_end);
			case condition_type_enum.Current:
				if (current_layer.output != layer_output_enum.height) return filter_value;
				return preterrain.terrain.terrainData.GetHeight(heightmap_x, heightmap_y) / preterrain.size.y;
			case condition_type_enum.MaxCount:
				int placed = current_layer.output == layer_output_enum.tree ? current_layer.tree_output.placed : current_layer.object_output.placed;
				return placed < filter1.max_count ? 1f : 0f;
			case condition_type_enum.RawHeightmap:
				int last = filter1.raw_heights.GetLength(0) - 1;
				return filter1.raw_heights[Mathf.Clamp(Mathf.RoundToInt(local_y_rot / preterrain.size.z * last), 0, last), Mathf.Clamp(Mathf.RoundToInt(local_x_rot / preterrain.size.x * last), 0, last)];
			case condition_type_enum.Splatmap: return preterrain.terrain.terrainData.GetAlphamaps(map_x, map_y, 1, 1)[0, 0, filter1.output_index];
			case condition_type_enum.RayCast:
				RaycastHit ray_hit;
				return Physics.Raycast(new Vector3(x, filter1.cast_height, y), new Vector3(0f, -1f, 0f), out ray_hit, filter1.cast_height * 2f, filter1.layerMask) ? 1f : 0f;
		}
		return 1f;
	}

	/// <summary>
	/// Whether the candidate in object_info keeps its distance from every position in the list:
	/// outside min_distance.x on the XZ plane (Radius), or outside the min_distance box (Square),
	/// turned with the candidate in Local mode. A candidate that keeps it is added to the list.
	/// </summary>
	public virtual bool check_object_distance(List<Vector3> placed_list)
	{
		Vector3 min = object_info.min_distance;
		foreach (Vector3 placed1 in placed_list)
		{
			Vector3 d = placed1 - object_info.position;
			if (object_info.distance_mode == distance_mode_enum.Radius)
			{
				if (new Vector2(d.x, d.z).magnitude < min.x) return false;
				continue;
			}
			if (object_info.distance_rotation == rotation_mode_enum.Local) d = Quaternion.Inverse(Quaternion.Euler(0f, object_info.rotation.y, 0f)) * d;
			if (Mathf.Abs(d.x) < min.x && Mathf.Abs(d.z) < min.z && (min.y == 0f || Mathf.Abs(d.y) < min.y)) return false;
		}
		placed_list.Add(object_info.position);
		return true;
	}

	/// <summary>The index of the first placed position within (min_x, min_z) of position on X and Z, or -1.</summary>
	public virtual int check_object_rotate(List<Vector3> placed_list, List<Vector3> rotations, Vector3 position1, int min_x, int min_z)
	{
		for (int i = 0; i < placed_list.Count && i < rotations.Count; i++)
		{
			if (Mathf.Abs(placed_list[i].x - position1.x) <= min_x && Mathf.Abs(placed_list[i].z - position1.z) <= min_z) return i;
		}
		return -1;
	}

	/// <summary>
	/// Readies the object's child prelayer for a run around it: the scan starts over unturned, and its
	/// objects count this run from 0, turn with this object and go under the instance just placed.
	/// </summary>
	public virtual void set_object_child(object_class object1, Vector3 rotation)
	{
		prelayer_class child = prelayers[object1.prelayer_index];
		child.break_x_value = 0f;
		child.prearea.rotation_active = false;
		foreach (layer_class layer in child.layer)
		{
			foreach (object_class o in layer.object_output.@object)
			{
				o.placed_prelayer = 0;
				o.parent_rotation = rotation;
				if (object1.object2 != null) o.parent = object1.object2.transform;
			}
		}
	}

	/// <summary>A colour at one random point between the two.</summary>
	public virtual Color random_color_from_range(Color color_start, Color color_end)
	{
		float t = UnityEngine.Random.value;
		return new Color(color_start.r + (color_end.r - color_start.r) * t, color_start.g + (color_end.g - color_start.g) * t,
			color_start.b + (color_end.b - color_start.b) * t, color_start.a + (color_end.a - color_start.a) * t);
	}

	/// <summary>A 0..1 height as 16 bits in byte_hi and byte_lo.</summary>
	public virtual void convert_16to8_bit(float value)
	{
		int sample = Mathf.RoundToInt(Mathf.Clamp01(value) * 65535f);
		byte_hi = sample >> 8;
		byte_lo = sample & 255;
	}

	/// <summary>
	/// Writes what the run made into the terrain's TerrainData: the heights (not on export), the
	/// alphamaps from its splat textures (which the colour goes to as well), the grass layers and the trees. The grass and tree buffers
	/// then start empty for the next terrain.
	/// </summary>
	public virtual void terrain_apply(terrain_class preterrain1)
	{
		TerrainData data = preterrain1.terrain.terrainData;
		if (heightmap_output && !button_export) data.SetHeights(0, 0, heights);
		if (splat_output || color_output)
		{
			int res = data.alphamapResolution;
			float[,,] maps = new float[res, res, data.alphamapLayers];
			for (int y = 0; y < res; y++)
			{
				for (int x = 0; x < res; x++)
				{
					for (int l = 0; l < data.alphamapLayers; l++) maps[y, x, l] = preterrain1.splat_alpha[l / 4].GetPixel(x, y)[l % 4];
				}
			}
			data.SetAlphamaps(0, 0, maps);
		}
		if (grass_output)
		{
			for (int i = 0; i < grass_detail.Length; i++)
			{
				data.SetDetailLayer(0, 0, i, grass_detail[i].detail);
				grass_detail[i].detail = new int[grass_detail[i].detail.GetLength(0), grass_detail[i].detail.GetLength(1)];
			}
		}
		if (tree_output)
		{
			data.treeInstances = tree_instances.ToArray();
			tree_instances.Clear();
		}
	}

	/// <summary>Shows the objects placed during the run, which waited inactive.</summary>
	public virtual void object_apply()
	{
		foreach (GameObject placed in placedObjects)
		{
			placed.SetActive(true);
		}
	}

	/// <summary>Moves prelayer.count_terrain to the next active mesh; false when none is left.</summary>
	public virtual bool find_mesh()
	{
		while (prelayer.count_terrain < meshes.Count && !meshes[prelayer.count_terrain].active) prelayer.count_terrain++;
		return prelayer.count_terrain < meshes.Count;
	}
}
