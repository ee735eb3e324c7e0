/*
 * Prepares and starts a generation run over this component's terrains or meshes. generate_begin
 * drops unusable terrains and reads each terrain's map resolutions. It snaps each area to a step
 * grid, allocates per-output buffers, walks the prelayers, loads raw heightmaps and hands off to
 * generate_terrain_start. GenerateHeightmapBegin is a shorter heightmap-only path that skips the
 * cleanup and allocation. The mesh helpers build world rectangles from mesh bounds and sample
 * height and slope by a downward raycast.
 */
using UnityEngine;

public partial class terraincomposer_save : MonoBehaviour
{
	/// <summary>
	/// Returns 1 on success. It returns -2 when no terrain remains or there is nothing to generate,
	/// -3, -5 or -7 for splat prototype problems, -8 for too few detail prototypes, and -1 when
	/// find_terrain fails; for the splat and grass errors preterrain is left on the offending
	/// terrain.
	/// </summary>
	public virtual int generate_begin()
	{	
		// only_heightmap is only ever set to true here, never cleared, so a true value from an
		// earlier run stays.
		if (heightmap_output && !color_output && !splat_output && !tree_output && !grass_output && !object_output)
			only_heightmap = true;

		prelayer = prelayers[0];				
		// Seeding Unity's global generator makes runs with the same seed repeat.
		Random.seed = seed;
		prelayer.count_terrain = 0;

		generate_world_mode = prelayers[0].prearea.active;

		int terrain_count = 0;
		// Entries with no Terrain or no TerrainData are removed, and i is stepped back so the
		// entry shifted into slot i is visited too. Because index_old counts every visit, [A,
		// missing, B] leaves B with index 1 and index_old 2.
		for (int i = 0; i < terrains.Count; i++)
		{
			terrains[i].index = i;
			terrains[i].index_old = terrain_count;
			
			terrain_count++;
			
			if (!terrains[i].terrain)
			{
				terrains.RemoveAt(i);
				i--;
			}
			else if(!terrains[i].terrain.terrainData)
			{
				terrains.RemoveAt(i);
				i--;
			}
		}

		assign_all_terrain_splat_alpha();

		if (terrains.Count == 0)
			return -2;
	
		get_terrains_position();		
											
		for (int i = 0; i < terrains.Count; i++)
		{
			terrain_class _preterrain = preterrain = terrains[i];
							
			terrains[i].heightmap_resolution = terrains[i].terrain.terrainData.heightmapResolution;
			terrains[i].splatmap_resolution = terrains[i].terrain.terrainData.alphamapResolution;
			terrains[i].detail_resolution = terrains[i].terrain.terrainData.detailResolution;

			// Automatic mode first picks which map defines the step, before set_area_resolution
			// uses it.
			if (_preterrain.prearea.resolution_mode == resolution_mode_enum.Automatic)
				select_automatic_step_resolution(terrains[i], _preterrain.prearea);

			set_area_resolution(terrains[i], _preterrain.prearea);
			_preterrain.prearea.round_area_to_step(_preterrain.prearea.area);
			// area_old keeps the rounded area in terrain-local coordinates, before the world
			// offset below.
			_preterrain.prearea.area_old = _preterrain.prearea.area;
			
			// Without world_output the area is moved by the terrain's world x/z, keeping its size.
			if (!world_output)
			{
				_preterrain.prearea.area.x += terrains[i].terrain.transform.position.x;
				_preterrain.prearea.area.y += terrains[i].terrain.transform.position.z;
			}

			// Grows the area by half a step on the right and at the bottom; with a step of 2, xMax
			// rises by 1 and yMin drops by 1.
			if (!object_output)
			{
				_preterrain.prearea.area.xMax += _preterrain.prearea.step.x * 0.5f;
				_preterrain.prearea.area.yMin -= _preterrain.prearea.step.y * 0.5f;
			}
			
			if (color_output)
			{
				terrains[i].color_length = 3;
				terrains[i].color = new float[terrains[i].color_length];
				terrains[i].color_layer = new float[terrains[i].color_length];
			}
			
			if (splat_output)
			{
				terrains[i].splat_length = terrains[i].terrain.terrainData.splatPrototypes.Length;

				if (terrains[i].splat_length == 0)
				{
					if (color_output || splat_output)
					{
						preterrain = terrains[i];
						return -3;
					}
				}

				if (terrains[i].splat_length == 1 && splat_output)
				{
					preterrain = terrains[i];
					return -5;
				}

				// Every terrain needs at least as many splat prototypes as the first one, which
				// sets the reference count.
				if (terrains[i].splat_length < terrains[0].splat_length)
				{
					preterrain = terrains[i];
					return -7;
				}

				terrains[i].splat = new float[terrains[i].splat_length];
				terrains[i].splat_calc = new float[terrains[i].splat_length];
				
				// splat_layer is rounded up to a multiple of four, so 5 prototypes give 8 entries
				// and 4 give 4.
				terrains[i].splat_layer = new float[(int)(Mathf.Ceil(terrains[i].splat_length / 4f) * 4f)];
			}

			// This runs once per terrain but always sizes the square texture from the first
			// terrain, so the last allocation wins.
			if (button_export)
			{
				// Without heightmap output the pixels are written at the alphamap's map_x/map_y.
				int export_resolution = heightmap_output ? (int)terrains[0].prearea.resolution : (int)terrains[0].splatmap_resolution;
				export_texture = new Texture2D(export_resolution, export_resolution, TextureFormat.RGB24, false);
			}
			
			if (grass_output)
			{
				// As with splats, each terrain needs at least the first terrain's detail prototype
				// count.
				if (terrains[i].terrain.terrainData.detailPrototypes.Length < terrains[0].terrain.terrainData.detailPrototypes.Length)
				{
					preterrain = terrains[i];
					return -8;
				}
				
				terrains[i].grass = new float[terrains[i].terrain.terrainData.detailPrototypes.Length];
			}
		}
		
		if (heightmap_output)
			heights = new float[terrains[0].terrain.terrainData.heightmapResolution, terrains[0].terrain.terrainData.heightmapResolution];

		if (grass_output) 
		{
			// One detail grid per detail prototype of the first terrain, each square at its detail
			// resolution.
			grass_detail = new detail_class[terrains[0].terrain.terrainData.detailPrototypes.Length];
				
			for (int i = 0; i < grass_detail.Length; i++) 
			{
				grass_detail[i] = new detail_class();
				grass_detail[i].detail = new int[(int)terrains[0].detail_resolution, (int)terrains[0].detail_resolution];
			}
		
			// Here preterrain is the last terrain the loop above visited.
			grass_resolution_old = (int)preterrain.detail_resolution;
		}
		
		generate_pause = false;

		prelayer_stack.Add(0);

		link_placed_reference();

		loop_prelayer("(gfc)(slv)(ocr)(asr)(cpo)(ias)(eho)(st)(cmn)(ed)", 0, false);
		
		if (!find_terrain(true))
			return -1;

		// find_terrain has set count_terrain, which picks the terrain generation starts on.
		preterrain = terrains[prelayer.count_terrain];
							
		load_raw_heightmaps();

		if (!heightmap_output_layer)
			heightmap_output = false;

		// With no layers the run continues only if a tree check or a grass check passes; -2 is
		// returned only when both fail or are off.
		if (prelayer.layer.Count == 0)
			if (!tree_output || !check_treemap())
				if (!grass_output || !check_grassmap())
					return -2;
		
		if (prelayers.Count > 1)
			area_stack_enabled = true;

		generate_time_start = Time.realtimeSinceStartup;
		generate_time = 0;
		tree_number = 0;
		auto_speed_time = Time.realtimeSinceStartup;

		generate_terrain_start();

		return 1;
	}

	/// <summary>
	/// Performs no terrain cleanup, resolution reads or buffer allocation, so terrains and buffers
	/// must already be prepared.
	/// </summary>
	public virtual int GenerateHeightmapBegin()
	{
		only_heightmap = true;

		prelayer = prelayers[0];
		Random.seed = seed;
		prelayer.count_terrain = 0;

		generate_world_mode = prelayers[0].prearea.active;

		generate_pause = false;

		prelayer_stack.Add(0);

		if (!find_terrain(true))
			return -1;

		preterrain = terrains[prelayer.count_terrain];

		load_raw_heightmaps();

		if (!heightmap_output_layer)
			heightmap_output = false;

		if (prelayers.Count > 1)
			area_stack_enabled = true;

		generate_time_start = Time.realtimeSinceStartup;
		generate_time = 0;
		auto_speed_time = Time.realtimeSinceStartup;

		generate_terrain_start();

		return 1;
	}

//		###### For the Step "automatic" to work,  Terrain Composer has to determine the step resoultion

	public virtual void select_automatic_step_resolution(terrain_class preterrain1, area_class prearea)
	{			
		// Each enabled output whose resolution exceeds the best so far takes over resolution_mode,
		// and ties keep the earlier one. With heightmap 513, splat 512 and detail 1024 all
		// enabled, Detailmap wins.
		int res_old = 0;

		if (preterrain1.terrain.terrainData.heightmapResolution > res_old && heightmap_output)
		{
			res_old = preterrain1.terrain.terrainData.heightmapResolution;
			prearea.resolution_mode = resolution_mode_enum.Heightmap;
		}
		
		if (preterrain1.terrain.terrainData.alphamapResolution > res_old && color_output)
		{
			res_old = colormap_resolution;
			prearea.resolution_mode = resolution_mode_enum.Colormap;
		}
		
		if (preterrain1.terrain.terrainData.alphamapResolution > res_old && splat_output)
		{
			res_old = preterrain1.terrain.terrainData.alphamapResolution;
			prearea.resolution_mode = resolution_mode_enum.Splatmap;
		}
		
		if (preterrain1.terrain.terrainData.detailResolution > res_old && grass_output)
		{
			res_old = preterrain1.terrain.terrainData.detailResolution;
			prearea.resolution_mode = resolution_mode_enum.Detailmap;
		}
		
		if (prearea.tree_resolution > res_old && tree_output)
		{
			res_old = prearea.tree_resolution;
			prearea.resolution_mode = resolution_mode_enum.Tree;
		}
			
		if (prearea.object_resolution > res_old && object_output)
		{
			res_old = prearea.object_resolution;
			prearea.resolution_mode = resolution_mode_enum.Object;
		}
			
		//If no Output is enabled
		if (res_old == 0)
			prearea.resolution_mode = resolution_mode_enum.Detailmap;
	}

	/// <summary>
	/// Mesh runs always step by object_resolution.
	/// </summary>
	public virtual void select_automatic_step_resolution_mesh(area_class prearea)
	{
		resolution = object_resolution;

		prearea.resolution_mode = resolution_mode_enum.Object;			
	}

	/// <summary>
	/// Snaps the mesh rectangle inward to the object_resolution grid, rounding the minimum up and
	/// the maximum down. With a step of 4, xMin 5.5 becomes 8 and xMax 21 becomes 20.
	/// </summary>
	public virtual void generate_mesh_start()
	{
		premesh = meshes[prelayer.count_terrain];
		Rect meshArea = get_mesh_area(prelayer.count_terrain); 
		meshArea.xMin = Mathf.Ceil(meshArea.xMin / object_resolution) * object_resolution;
		meshArea.yMin = Mathf.Ceil(meshArea.yMin / object_resolution) * object_resolution;			
		meshArea.xMax = Mathf.Floor(meshArea.xMax / object_resolution) * object_resolution;
		meshArea.yMax = Mathf.Floor(meshArea.yMax / object_resolution) * object_resolution;

		prelayer.prearea.area.xMin = meshArea.xMin;
		prelayer.prearea.area.yMin = meshArea.yMin;
		prelayer.prearea.area.width = meshArea.width;
		prelayer.prearea.area.height = meshArea.height;
		
		// Generation scans from the top row, yMax, downward.
		prelayer.y = prelayer.prearea.area.yMax;
	}

	public virtual Rect get_mesh_area(int count_terrain)
	{
		Rect meshArea = new Rect();
		
		// Bounds center minus extents gives the local minimum, offset only by the object's
		// position; mesh x/z map to the rect's x/y.
		meshArea.xMin = meshes[count_terrain].mesh.bounds.center.x - meshes[count_terrain].mesh.bounds.extents.x + meshes[count_terrain].gameObject.transform.position.x;
		meshArea.yMin = meshes[count_terrain].mesh.bounds.center.z - meshes[count_terrain].mesh.bounds.extents.z + meshes[count_terrain].gameObject.transform.position.z;
		meshArea.width = meshes[count_terrain].mesh.bounds.size.x;
		meshArea.height = meshes[count_terrain].mesh.bounds.size.z;

		return meshArea;
	}

	public virtual void get_meshes_areas()
	{
		for (int i = 0; i < meshes.Count; i++)
			meshes[i].area = get_mesh_area(i);
	}
	
	/// <summary>
	/// The union starts from mesh 0, so at least one mesh must exist.
	/// </summary>
	public virtual void calc_total_mesh_area()
	{
		meshes_area.area = get_mesh_area(0);

		Rect meshArea = new Rect();

		for (int count_mesh = 1; count_mesh < meshes.Count; count_mesh++)
		{
			meshArea = get_mesh_area(count_mesh); 
			
			if (meshArea.xMin < meshes_area.area.xMin)
				meshes_area.area.xMin = meshArea.xMin;

			if (meshArea.xMax > meshes_area.area.xMax)
				meshes_area.area.xMax = meshArea.xMax;

			if (meshArea.yMin < meshes_area.area.yMin)
				meshes_area.area.yMin = meshArea.yMin;

			if (meshArea.yMax > meshes_area.area.yMax)
				meshes_area.area.yMax = meshArea.yMax;
		}			
	}

	public virtual void GetMeshHeightSlope(mesh_class premesh1, Vector2 position)
	{
		Ray ray = new Ray();
		ray.direction = new Vector3(0, -1, 0);	//Look down
		// The ray starts 1000 units above the mesh origin, and its 2000 length reaches 1000 below.
		ray.origin = new Vector3(position.x, premesh1.transform.position.y + 1000, position.y); //start above the world

		RaycastHit hit = new RaycastHit ();

		// A hit counts only when its layer is in the meshes_layer mask.
		if (Physics.Raycast(ray, out hit, 2000) && ((1 << hit.collider.gameObject.layer) & meshes_layer) != 0)
		{
			mesh_measure.hit = true;
			mesh_measure.height = hit.point.y;
			// Maps the normal's y to a slope value: flat (1) gives 0, 0.5 gives 1, vertical (0)
			// gives 2.
			mesh_measure.degree = 1 - ((hit.normal.y - 0.5f) * 2);
			mesh_measure.normal = hit.normal;
			mesh_measure.transform = hit.transform;
		}
		else
			mesh_measure.hit = false;
	}

	public virtual void generate_terrain_start()
	{
		// In single-terrain mode the prelayer takes the current terrain's area, and only that
		// terrain is marked on_row.
		if (!generate_world_mode)
		{
			prelayer.prearea = preterrain.prearea;
		
			for (int i = 0; i < terrains.Count; i++)
				terrains[i].on_row = false;

			preterrain.on_row = true;    
		}

		prelayer.y = prelayer.prearea.area.yMax;

		select_image_prelayer();

		if (button_export && heightmap_output)
			export_bytes = new byte[(int)(Mathf.Pow(preterrain.terrain.terrainData.heightmapResolution, 2) * 2)];
	}
}
