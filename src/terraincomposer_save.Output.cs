/*
 * Generates terrain output row by row. generate_output walks a prelayer's area grid from its top
 * row downward, point by point. For each point it finds the terrain or mesh under it and samples
 * height and slope. It then runs each layer's filters and writes splat, colour, height, grass,
 * tree or object output into shared buffers, and apply_point_output flushes the per-point buffers.
 * Both methods share their state through class fields such as preterrain, prelayer,
 * prelayer_stack, heights, the map, detail and heightmap coordinates, and count_value. The
 * returned code reports the outcome: -1 for a zero step, 1 for a finished batch of rows, 2 for a
 * finished area, 3 when a child prelayer was pushed and 4 when the frame time ran out. The resume
 * position is kept in prelayer3.y and break_x_value so the next call continues from there.
 */
using System;
using UnityEngine;


public partial class terraincomposer_save : MonoBehaviour
{
	/// <summary>
	/// Processes rows of prelayer3's area until the area ends, a child prelayer starts or the time
	/// budget runs out. It returns -1, 1, 2, 3 or 4 as set out at each return.
	/// </summary>
	public virtual  int  generate_output (prelayer_class prelayer3 )
	{
		// Set to true here and cleared before every return except the zero-step one, so it stays
		// true after that exit or if anything in between throws.
		generate_error = true;
		
		// With a zero step neither x nor y would ever advance, so the area cannot be walked and
		// generation stops.
		if ((prelayer3.prearea.step.x == 0) || (prelayer3.prearea.step.y == 0))
		{
			generate = false;
			Debug.Log ("Area size is 0...");
			return -1;
		}
		
		// frames is the call rate since the previous call. auto_speed_time then marks this call's
		// start, and the per-point time check compares against it.
		frames = 1 / (Time.realtimeSinceStartup - auto_speed_time);
		auto_speed_time = Time.realtimeSinceStartup;
		// With 10000 rows allowed per call, most calls end at the time check or at the end of the
		// area, not at the row limit.
		generate_speed = 10000;
		break_x = false;
		row_object_count = 0;
		
		prelayer3.counter_y = prelayer3.y;
		// Rows run downward from prelayer3.y. Both the bound and the row step read step.y from
		// prelayer, which equals prelayer3's own only while both refer to the same prelayer.
		while (prelayer3.counter_y >= (prelayer3.y - (generate_speed * prelayer.prearea.step.y)))
		{
			//
			//Generate Output End ==================================================================================
			//
			generate_call_time = Time.realtimeSinceStartup;
			// The current row, for the on_row flags below.
			var counter_y_old = prelayer3.counter_y;
			var terrain_index = 0;
			// The row is now below the area's bottom edge, so this area is finished.
			if (prelayer3.counter_y < prelayer3.prearea.area.yMin)
			{
				//Finish Generate
				if (prelayer_stack.Count > 1)
				{
					// A child area ended. It is popped and its parent becomes prelayer again, and
					// the parent resumes from the y and break_x_value it saved when it started the
					// child.
					prelayer_stack.RemoveAt(prelayer_stack.Count-1);
					prelayer = prelayers[prelayer_stack[prelayer_stack.Count-1]];
					// The child area looked up the terrain under each of its points; the parent
					// goes on with its own.
					if (!generate_world_mode && settings.showTerrains)
					{
						preterrain = terrains[prelayer.count_terrain];
					}
					generate_error = false;
					return 2;
				}
				else
				{
					// In world mode every terrain was filled in one pass, so each gets
					// terrain_apply and generation ends. Otherwise only the current terrain is
					// applied, and generation ends after the last terrain or mesh in the list.
					if (generate_world_mode)
					{
						generate = false;
						terrain_index = 0;
						while (terrain_index < terrains.Count)
						{
							terrain_apply (terrains[terrain_index]);
							terrain_index++;
						}
					}
					else if (settings.showTerrains)
					{
						if (prelayer3.count_terrain >= terrains.Count-1)
						{
							generate = false;
						}
						terrain_apply (terrains[prelayer3.count_terrain]);
					}
					else
					{
						if (prelayer3.count_terrain >= meshes.Count-1)
						{
							generate = false;
						}
					}
					
					if (button_export)
					{
						// With several terrains the name gets the terrain index, so an export_file
						// of "map" becomes "map_2" for terrain 2. generate_export = 1 flags the
						// export.
						export_name = export_file;
						if (terrains.Count > 1)
						{
							export_name = export_name + "_"+prelayer.count_terrain;
						}
						if ((settings.colormap) || (preterrain.rtp_script))
						{
							if ((settings.colormap_auto_assign) || (settings.normalmap_auto_assign))
							{
								script_base.preterrain = script_base.terrains[prelayer3.count_terrain];
							}
						}
						
						generate_export = 1;
					}
				}
				generate_time = Time.realtimeSinceStartup-generate_time_start;
				// If generation goes on, count_terrain moves to the next terrain or mesh and its
				// start routine runs. If none is found, generation stops. When generate is already
				// false, object_apply receives the placed objects instead.
				if (generate)
				{
					prelayer3.count_terrain += 1;
					if (settings.showTerrains)
					{
						if (find_terrain (false))
						{
							preterrain = terrains[prelayer3.count_terrain];
							generate_terrain_start ();
						}
						else
						{
							generate = false;
						}
					}
					else
					{
						if (find_mesh ())
						{
							generate_mesh_start ();
						}
						else
						{
							generate = false;
						}
					}
				}
				else
				{
					object_apply();
				}
				generate_error = false;
				return 2;
			}
			
			//Set on_row for optimization
			if ((generate_world_mode) || (prelayer3.index > 0))
			{
				terrain_index = 0;
				while (terrain_index < terrains.Count)
				{
					if (terrains[terrain_index].rect.Contains(new Vector2(terrains[terrain_index].prearea.area.x,counter_y_old)))
					{
						terrains[terrain_index].on_row = true;
					}
					else
					{
						terrains[terrain_index].on_row = false;
					}
					terrain_index++;
				}
			}
			
			// break_x_value lets a row resume after a pause or a child area. 0 starts at the left
			// edge.
			prelayer3.x = prelayer3.prearea.area.x + prelayer3.break_x_value;
			while (prelayer3.x <= prelayer3.prearea.area.xMax)
			{
				var point_x = prelayer3.x;
				var point_y = prelayer3.counter_y;
				
				//Find terrain block and position
				if ((generate_world_mode) || (prelayer3.index > 0))
				{
					// The first terrain in list order whose rect contains the point is used. A
					// point outside every rect is skipped.
					var find_area = true;
					terrain_index = 0;
					while (terrain_index < terrains.Count)
					{
						if (terrains[terrain_index].rect.Contains(new Vector2(point_x,point_y)))
						{
							find_area = false;
							preterrain = terrains[terrain_index];
							break;
						}
						terrain_index++;
					}
					
					if (find_area)
					{
						prelayer3.x = prelayer3.x + prelayer3.prearea.step.x;
						continue;
					}
				}
				
				// local_x and local_y are offsets into the terrain before rotation and are used
				// only for the rotation map. The _rot versions, taken after rotating about the
				// area centre, drive all sampling.
				local_x = point_x - preterrain.rect.x;
				local_y = point_y - preterrain.rect.y;
				//Simple y rotation
				if (prelayer3.prearea.rotation_active)
				{
					var result_pixel = calc_rotation_pixel(point_x, point_y, prelayer3.prearea.center.x, prelayer3.prearea.center.y, prelayer3.prearea.rotation.y);
					point_x = result_pixel.x;
					point_y = result_pixel.y;
				}
				
				local_x_rot = point_x - preterrain.rect.x;
				local_y_rot = point_y - preterrain.rect.y;
				
				// With only_heightmap nothing is sampled, so degree, height and normal keep the
				// values from the last point that sampled them.
				if (!only_heightmap)
				{
					if (settings.showTerrains)
					{
						//Get Height and Degree
						degree = calc_terrain_angle (preterrain, local_x_rot, local_y_rot, settings.smooth_angle) * settings.global_degree_strength + settings.global_degree_level;
						// The sample is truncated to the heightmap grid and divided by the
						// terrain's height size, giving a fraction. For example, 50 on a 200-high
						// terrain gives 0.25, which is then scaled by the global strength and
						// level.
						height = preterrain.terrain.terrainData.GetHeight ((int)(local_x_rot / preterrain.heightmap_conversion.x), (int)(local_y_rot / preterrain.heightmap_conversion.y))/preterrain.size.y * settings.global_height_strength + settings.global_height_level;
						if (measure_normal)
						{
							normal = preterrain.terrain.terrainData.GetInterpolatedNormal (local_x_rot / preterrain.size.x, local_y_rot / preterrain.size.z);
						}
					}
					else
					{
						// On a mesh, a point the measurement misses is skipped. A mesh degree of 1
						// gives 90, and height is taken relative to the mesh transform and divided
						// by meshes_heightscale.
						GetMeshHeightSlope (premesh, new Vector2(point_x,point_y));
						if (!mesh_measure.hit)
						{
							prelayer3.x = prelayer3.x + prelayer3.prearea.step.x;
							continue;
						}
						degree = mesh_measure.degree * 90;
						height = (mesh_measure.height - mesh_measure.transform.position.y)/meshes_heightscale;
						normal = mesh_measure.normal;
					}
				}
				random_range = UnityEngine.Random.Range (0f, 1000f);
				
				if (!heightmap_output)
				{
					// Splat coordinates are rounded and clamped to 0..resolution-1. For example,
					// local 1030 with conversion 2 gives 515, which becomes 511 at resolution 512.
					map_x = (int)Mathf.Round (local_x_rot / preterrain.splatmap_conversion.x);
					map_y = (int)Mathf.Round (local_y_rot / preterrain.splatmap_conversion.y);
					if (map_y > (preterrain.splatmap_resolution-1))
					{
						map_y = (int)(preterrain.splatmap_resolution-1);
					}
					else if (map_y < 0)
					{
						map_y = 0;
					}
					if (map_x > (preterrain.splatmap_resolution-1))
					{
						map_x = (int)(preterrain.splatmap_resolution-1);
					}
					else if (map_x < 0)
					{
						map_x = 0;
					}
				}
				if (grass_output)
				{
					// Detail coordinates are floored rather than rounded, then clamped the same
					// way.
					detailmap_x = (int)Mathf.Floor (local_x_rot / preterrain.detailmap_conversion.x);
					detailmap_y = (int)Mathf.Floor (local_y_rot / preterrain.detailmap_conversion.y);
					if (detailmap_x > (preterrain.detail_resolution-1))
					{
						detailmap_x = (int)(preterrain.detail_resolution-1);
					}
					else if (detailmap_x < 0)
					{
						detailmap_x = 0;
					}
					if (detailmap_y > (preterrain.detail_resolution-1))
					{
						detailmap_y = (int)(preterrain.detail_resolution-1);
					}
					else if (detailmap_y < 0)
					{
						detailmap_y = 0;
					}
				}
				else
				{
					// Heightmap coordinates are computed only when grass_output is off. The cell
					// is set to 0 so that the height layers below sum from zero. heightmap_x_old
					// and heightmap_y_old keep the values before clamping.
					if (heightmap_output)
					{
						heightmap_x = (int)Mathf.Round (local_x_rot / preterrain.heightmap_conversion.x);
						heightmap_y = (int)Mathf.Round (local_y_rot / preterrain.heightmap_conversion.y);
						
						heightmap_x_old = heightmap_x;
						heightmap_y_old = heightmap_y;
						
						if (heightmap_y > (preterrain.heightmap_resolution-1))
						{
							heightmap_y = (int)(preterrain.heightmap_resolution-1);
						}
						else if (heightmap_y < 0)
						{
							heightmap_y = 0;
						}
						if (heightmap_x > (preterrain.heightmap_resolution-1))
						{
							heightmap_x = (int)(preterrain.heightmap_resolution-1);
						}
						else if (heightmap_x < 0)
						{
							heightmap_x = 0;
						}
						heights[heightmap_y, heightmap_x] = 0;
					}
				}
				
				// overlap is reset for each point. A nonOverlap layer that places something sets
				// it, and later tree and object layers at the same point are then skipped.
				overlap = false;
				var count_layer = 0;
				while (count_layer < prelayer3.layer.Count)
				{
					current_layer = prelayer3.layer[count_layer];
					// Reset per layer so that one layer's filter results do not carry into the
					// next.
					filter_value = 0;
					filter_strength = 1;
					// The sample position is snapped to the grid cell of the layer's output. For
					// example, map_x 50 with splat conversion 2 gives layer_x 100.
					if (current_layer.output == layer_output_enum.height)
					{
						layer_x = heightmap_x * preterrain.heightmap_conversion.x;
						layer_y = heightmap_y * preterrain.heightmap_conversion.y;
					}
					else if ((current_layer.output == layer_output_enum.color) || (current_layer.output == layer_output_enum.splat))
					{
						layer_x = map_x * preterrain.splatmap_conversion.x;
						layer_y = map_y * preterrain.splatmap_conversion.y;
					}
					else if (current_layer.output == layer_output_enum.grass)
					{
						layer_x = detailmap_x * preterrain.detailmap_conversion.x;
						layer_y = detailmap_y * preterrain.detailmap_conversion.y;
					}
					else
					{
						layer_x = local_x_rot;
						layer_y = local_y_rot;
					}
					var count_filter = 0;
					while (count_filter < current_layer.prefilter.filter_index.Count)
					{
						// The filters run in list order and receive the rotated world point, y
						// before x.
						calc_filter_value (filter[current_layer.prefilter.filter_index[count_filter]] , point_y, point_x);
						count_filter++;
					}
					if (current_layer.output == layer_output_enum.tree)
					{
						// A tree layer is skipped at a point already claimed by an earlier
						// nonOverlap layer.
						if (overlap)
						{
							count_layer += 1;
							continue;
						}
						if ((subfilter_value * current_layer.strength) > 0)
						{
							if (current_layer.tree_output.tree.Count == 0)
							{
								count_layer += 1;
								continue;
							}
							var tree = new TreeInstance();
							
							//Use object from filter chain
							var tree_index = Mathf.FloorToInt (current_layer.tree_output.tree_value.curve.Evaluate(filter_value) * current_layer.tree_output.tree.Count);
							if (tree_index > current_layer.tree_output.tree.Count-1)
							{
								tree_index = current_layer.tree_output.tree.Count-1;
							}
							if (tree_index < 0)
							{
								tree_index = 0;
							}
							var tree_object = current_layer.tree_output.tree[tree_index];
							
							tree.prototypeIndex = tree_object.prototypeindex;
							
							var random_pos_x = 0f;
							var random_pos_z = 0f;
							
							//userandom position seed
							//use seed
							if (current_layer.positionSeed)
							{
								// Seeding from the point and the layer index makes the draws
								// repeat for the same point. A zero coordinate would zero the
								// product, so that case uses (y+1)(x+1) plus 10000000. For
								// example, seed 100, x 3, y 5 and layer 1 give 100-10+15+1 = 106.
								if ((point_y == 0) || (point_x == 0))
								{
									UnityEngine.Random.seed = (int)(seed - 10 + ((point_y + 1) * (point_x + 1)) + 10000000 + count_layer);
								}
								else
								{
									UnityEngine.Random.seed = (int)(seed - 10 + (point_y * point_x) + count_layer);
								}
							}
							random_range2 = UnityEngine.Random.value;
							// The tree is kept only when the draw is not above
							// subfilter_value*strength. A product of 0.3 keeps draws up to 0.3.
							if (random_range2 > subfilter_value * current_layer.strength)
							{
								count_layer += 1;
								continue;
							}
							
							var count2 = 0;
							// The tree object's own filters recompute filter_value from zero, and
							// the sizing below uses that value.
							filter_value = 0;
							while (count2 < tree_object.prefilter.filter_index.Count)
							{
								calc_filter_value (filter[tree_object.prefilter.filter_index[count2]] , point_y, point_x);
								count2++;
							}
							
							// Height runs from height_start to height_end by filter_value, and
							// width bounds widen by unlink*height_calc around the matching width.
							// For example, height 1..3 with filter 0.5 gives scale_y 2. Width 1..2
							// with unlink 0.2 gives bounds 1.3..1.7.
							var prefilter_delta = tree_object.height_end - tree_object.height_start;
							var height_calc = prefilter_delta * filter_value;
							var scale_y = height_calc + tree_object.height_start;
							var inverse_prefilter_lerp1 = 0f;
							// 0 when height_start equals height_end.
							inverse_prefilter_lerp1 = prefilter_delta == 0 ? 0 : height_calc/ prefilter_delta;
							var scale_delta = tree_object.width_end - tree_object.width_start;
							var scale_x = scale_delta * inverse_prefilter_lerp1 - tree_object.unlink * height_calc + tree_object.width_start;
							
							if (scale_x < tree_object.width_start)
							{
								scale_x = tree_object.width_start;
							}
							scale_delta = tree_object.width_end - tree_object.width_start;
							var scale_x2 = scale_delta * inverse_prefilter_lerp1 + tree_object.unlink * height_calc + tree_object.width_start;
							if (scale_x2 > tree_object.width_end)
							{
								scale_x2 = tree_object.width_end;
							}
							
							var scale_xlink = UnityEngine.Random.Range (scale_x, scale_x2);
							scale = new Vector3(scale_xlink, scale_y, scale_xlink);
							if (tree_object.random_position)
							{
								// The offset stays within about half a step of the point in each
								// direction.
								random_pos_x = UnityEngine.Random.Range (-prelayer3.prearea.step.x/2,prelayer.prearea.step.x/2);
								random_pos_z = UnityEngine.Random.Range (-prelayer3.prearea.step.y/2,prelayer.prearea.step.y/2);
							}
							else
							{
								random_pos_x = 0;
								random_pos_z = 0;
							}
							// GetInterpolatedHeight takes coordinates as fractions of the terrain
							// size. The position stays local to the terrain, raised by the
							// object's height offset.
							var interpolated_height = preterrain.terrain.terrainData.GetInterpolatedHeight ((local_x_rot+random_pos_x) / preterrain.size.x, (local_y_rot+random_pos_z) / preterrain.size.z );
							position = new Vector3(local_x_rot+random_pos_x, interpolated_height + tree_object.height, local_y_rot+random_pos_z);
							var object_add = true;
							
							//Check Collision
							if ((tree_object.distance_level != 0) || (tree_object.min_distance.x != 0) || (tree_object.min_distance.z != 0) || (tree_object.min_distance.y != 0))
							{
								// The distance check works in area coordinates, so the terrain
								// rect origin is added back.
								object_info.position = position + new Vector3( preterrain.rect.x, 0, preterrain.rect.y);
								object_info.min_distance = tree_object.min_distance;
								
								if (tree_object.distance_include_scale)
								{
									object_info.min_distance = new Vector3(object_info.min_distance.x * scale.x, object_info.min_distance.y * scale.y, object_info.min_distance.z * scale.z);
								}
								//Include scale of whole group
								if (tree_object.distance_include_scale_group)
								{
									object_info.min_distance = object_info.min_distance * current_layer.tree_output.scale;
								}
								
								object_info.distance_rotation = tree_object.distance_rotation_mode;
								object_info.distance_mode = tree_object.distance_mode;
								
								// distance_level chooses which placed list is checked: the
								// object's, the layer's, the prelayer's or the global one. A level
								// not listed leaves object_add true.
								switch (tree_object.distance_level)
								{
									case distance_level_enum.Object:
										object_add = check_object_distance (tree_object.objects_placed);
									break;
									
									case distance_level_enum.Layer:
										object_add = check_object_distance (current_layer.objects_placed);
									break;
									
									case distance_level_enum.LayerLevel:
										object_add = check_object_distance (prelayer3.objects_placed);
									break;
									
									case distance_level_enum.Global:
										object_add = check_object_distance (objects_placed);
									break;
								}
							}
							if (tree_object.raycast)
							{
								if (tree_object.raycast_mode == raycast_mode_enum.SphereCast)
								{
									// A SphereCast hit on a listed layer rejects the tree. Both
									// casts start half a step to the right of the point and use
									// the current prelayer's row, not point_y.
									if (Physics.SphereCast (new Vector3(point_x+random_pos_x+prelayer.prearea.step.x/2, (height*preterrain.size.y)+tree_object.cast_height, prelayer.counter_y+random_pos_z), tree_object.ray_radius, tree_object.ray_direction, out hit, tree_object.ray_length, tree_object.layerMask))
									{
										// layerHit is the bit for the hit object's layer (layer 8
										// gives 256) and is tested against the same mask.
										layerHit = (int)Mathf.Pow(2, hit.transform.gameObject.layer);
										if ((layerHit & tree_object.layerMask) != 0)
										{
											count_layer += 1;
											continue;
										}
									}
								}
								else
								{
									// Raycast mode never rejects. A hit on a masked layer sets y
									// to the hit height, and the origin's y is cast_height alone.
									if (Physics.Raycast(new Vector3(point_x+random_pos_x+prelayer.prearea.step.x/2, tree_object.cast_height, prelayer.counter_y+random_pos_z), tree_object.ray_direction, out hit, tree_object.ray_length, tree_object.layerMask))
									{
										layerHit = (int)Mathf.Pow(2, hit.transform.gameObject.layer);
										if ((layerHit & tree_object.layerMask) != 0)
										{
											position.y = hit.point.y;
										}
									}
								}
							}
							
							if (object_add)
							{
								// TreeInstance positions are fractions of the terrain size. For
								// example, x 250 on a 500-wide terrain gives 0.5.
								tree.position = new Vector3(position.x / preterrain.size.x, position.y / preterrain.size.y, position.z / preterrain.size.z);
								if (tree_object.precolor_range.color_range.Count != 0)
								{
									// The subfilter value picks a colour range. The index is
									// clamped at both ends.
									var color_index = Mathf.FloorToInt(tree_object.precolor_range.color_range_value.curve.Evaluate(subfilter_value) * tree_object.precolor_range.color_range.Count);
									if (color_index > tree_object.precolor_range.color_range.Count-1)
									{
										color_index = tree_object.precolor_range.color_range.Count-1;
									}
									if (color_index < 0)
									{
										color_index = 0;
									}
									var color_range = tree_object.precolor_range.color_range[color_index];
									tree_color = random_color_from_range(color_range.color_start,color_range.color_end);
								}
								
								tree.color = tree_color;
								tree.lightmapColor = tree_color;
								tree.heightScale = scale.y * current_layer.tree_output.scale;
								tree.widthScale = scale.x * current_layer.tree_output.scale;
								// The rotation is a random angle in radians over a full turn.
								tree.rotation = UnityEngine.Random.Range (0,UnityEngine.Mathf.PI * 2);
								tree_instances.Add (tree);
								tree_object.placed = tree_object.placed + 1;
								// Counts are written through prelayer.layer[count_layer], which is the
								// same layer only while prelayer and prelayer3 point to the same
								// prelayer.
								prelayer.layer[count_layer].tree_output.placed = prelayer.layer[count_layer].tree_output.placed + 1;
								tree_object.placed_reference.placed = tree_object.placed;
								prelayer.layer[count_layer].tree_output.placed_reference.placed = prelayer.layer[count_layer].tree_output.placed;
								if (current_layer.nonOverlap)
								{
									overlap = true;
								}
							}
						}
						count_layer += 1;
						continue;
					}
					else if (current_layer.output == layer_output_enum.grass)
					{
						// Each grass prototype's buffered value times grass_density is added to
						// the detail cell.
						if ((subfilter_value * current_layer.strength) > 0)
						{
							var count_grass = 0;
							var density_total = 0;
							count_grass = 0;
							while (count_grass < preterrain.grass.Length)
							{
								density_total = (int)(density_total + preterrain.grass[count_grass]);
								// Detail values are clamped to 0..16. For example, 10 plus 4*2
								// gives 18, which is stored as 16.
								grass_detail[count_grass].detail[detailmap_y, detailmap_x] = (int)(grass_detail[count_grass].detail[detailmap_y, detailmap_x] + (preterrain.grass[count_grass]* settings.grass_density));
								if (grass_detail[count_grass].detail[detailmap_y, detailmap_x] < 0)
								{
									grass_detail[count_grass].detail[detailmap_y, detailmap_x] = 0;
								}
								else if (grass_detail[count_grass].detail[detailmap_y, detailmap_x] > 16)
								{
									grass_detail[count_grass].detail[detailmap_y, detailmap_x] = 16;
								}
								count_grass++;
							}
							// overlap is set only if some grass was actually added here.
							if (current_layer.nonOverlap && density_total > 0)
							{
								overlap = true;
							}
						}
						// The grass buffer is cleared even when nothing was added, so the next
						// layer starts empty.
						count_value = 0;
						while (count_value < preterrain.grass.Length)
						{
							preterrain.grass[count_value] = 0;
							count_value++;
						}
					}
					else if (current_layer.output == layer_output_enum.@object)
					{
						// Object layers are skipped at a point already claimed by a nonOverlap
						// layer.
						if (overlap)
						{
							count_layer += 1;
							continue;
						}
						
						if ((subfilter_value * current_layer.strength * filter_strength) > 0)
						{
							if (current_layer.object_output.@object.Count == 0)
							{
								count_layer += 1;
								continue;
							}
							// The cast truncates, and the clamp keeps a curve value of 1.0 on the
							// last entry. With 3 objects, 0.99 gives index 2, and 1.0 gives 3,
							// which is clamped to 2.
							var object_index = (int)(current_layer.object_output.object_value.curve.Evaluate(filter_value) * current_layer.object_output.@object.Count);
							var random_object = current_layer.object_output.@object[Mathf.Clamp(object_index,0,current_layer.object_output.@object.Count-1)];
							
							// With place_maximum set, an object stops once its count in this
							// prelayer reaches place_max.
							if ((random_object.place_maximum) && (random_object.placed_prelayer >= random_object.place_max))
							{
								count_layer += 1;
								continue;
							}
							
							//userandom seed
							if (current_layer.positionSeed)
							{
								if ((point_y == 0) || (point_x == 0))
								{
									UnityEngine.Random.seed = (int)(seed - 10 + ((point_y + 1) * (point_x + 1)) + 10000000 + count_layer);
								}
								else
								{
									UnityEngine.Random.seed = (int)(seed - 10 + (point_y * point_x) + count_layer);
								}
							}
							random_range2 = UnityEngine.Random.Range (0f, 1f);
							// Unlike for trees, filter_strength also scales the chance here.
							if (random_range2 > (subfilter_value * current_layer.strength * filter_strength))
							{
								count_layer += 1;
								continue;
							}
							
							var object_add = true;
							
							var rotation = Quaternion.identity;
							// The position is in area coordinates, with y 0, moved by a random
							// offset on each axis between position_start and position_end.
							position = new Vector3(point_x, 0, point_y);
							var position_start2 = random_object.position_start;
							var position_end2 = random_object.position_end;
							var position_offset = new Vector3();
							position_offset.x = UnityEngine.Random.Range (position_start2.x, position_end2.x);
							position_offset.y = UnityEngine.Random.Range (position_start2.y, position_end2.y);
							position_offset.z = UnityEngine.Random.Range (position_start2.z, position_end2.z);
							
							if (random_object.random_position)
							{
								// For objects the random spread is a full step each way, twice the
								// tree spread.
								position_offset.x += UnityEngine.Random.Range (-prelayer3.prearea.step.x,prelayer3.prearea.step.x);
								position_offset.z += UnityEngine.Random.Range (-prelayer3.prearea.step.y,prelayer3.prearea.step.y);
							}
							
							position += position_offset;
							//Exit Object On Border
							if (settings.showTerrains)
							{
								// Objects whose offset moves them out of the terrain's or mesh's
								// area are dropped.
								if (!preterrain.prearea.area.Contains(new Vector2(position.x,position.z)))
								{
									count_layer += 1;
									continue;
								}
							}
							else
							{
								if (!premesh.area.Contains(new Vector2(position.x,position.z)))
								{
									count_layer += 1;
									continue;
								}
							}
							Vector3 normal2;
							//Terrain normal to rotation
							if (random_object.terrain_rotate)
							{
								// Tilts the object toward the terrain normal with the x and z
								// parts cut to two thirds. For example, (0.3, 0.9, 0) becomes
								// (0.2, 0.9, 0), a gentler tilt.
								normal2 = preterrain.terrain.terrainData.GetInterpolatedNormal ((local_x_rot+position_offset.x) / preterrain.size.x, (local_y_rot+position_offset.z) / preterrain.size.z );
								normal2.x = normal2.x / 3 * 2;
								normal2.z = normal2.z / 3 * 2;
								rotation = Quaternion.FromToRotation(Vector3.up, normal2);
							}
							if (!random_object.rotation_map.active)
							{
								// Random angles are applied about X, then Y, then Z, followed by
								// the fixed parent rotation.
								rotation = rotation * Quaternion.AngleAxis(UnityEngine.Random.Range(random_object.rotation_start.x, random_object.rotation_end.x), Vector3.right);
								rotation = rotation * Quaternion.AngleAxis(UnityEngine.Random.Range(random_object.rotation_start.y, random_object.rotation_end.y), Vector3.up);
								rotation = rotation * Quaternion.AngleAxis(UnityEngine.Random.Range(random_object.rotation_start.z, random_object.rotation_end.z), Vector3.forward);
								rotation = rotation * Quaternion.Euler(random_object.parent_rotation);
							}
							else
							{
								// The Y angle comes from the rotation map image at the unrotated
								// local position.
								rotation = rotation * Quaternion.AngleAxis(random_object.rotation_map.calc_rotation(get_image_pixel(random_object.rotation_map.preimage, local_x , local_y)), Vector3.up);
							}
							Vector2 look_position;
							if (random_object.look_at_parent)
							{
								look_position = prelayer3.prearea.area.center;
								var look_angles = new Vector3(look_position.x, 0, prelayer3.prearea.area.center.y);
								look_angles = Quaternion.LookRotation(look_angles - position).eulerAngles;
								// Only the Y angle of the rotation is replaced, so the object faces
								// the area centre.
								rotation.eulerAngles = new Vector3(rotation.eulerAngles.x, look_angles.y, rotation.eulerAngles.z);
							}
							if (random_object.rotation_steps)
							{
								// Each angle is snapped to the nearest multiple of its step. For
								// example, 95 with step 90 becomes 90. A step of 0 leaves that
								// axis as it is.
								Vector3 angles = rotation.eulerAngles;
								if (random_object.rotation_step.x != 0)
								{
									angles.x = Mathf.Round(angles.x / random_object.rotation_step.x) * random_object.rotation_step.x;
								}
								if (random_object.rotation_step.y != 0)
								{
									angles.y = Mathf.Round(angles.y / random_object.rotation_step.y) * random_object.rotation_step.y;
								}
								if (random_object.rotation_step.z != 0)
								{
									angles.z = Mathf.Round(angles.z / random_object.rotation_step.z) * random_object.rotation_step.z;
								}
								rotation.eulerAngles = angles;
							}
							
							if (current_layer.object_output.group_rotation)
							{
								// check_object_rotate returns the index of a placed object of this
								// group within the rotation distance, or -1. A found object lends
								// this one its rotation.
								var placed_index = check_object_rotate(current_layer.object_output.objects_placed, current_layer.object_output.objects_placed_rot, position, (int)current_layer.object_output.min_distance_x_rot, (int)current_layer.object_output.min_distance_z_rot);
								if (placed_index != -1)
								{
									rotation.eulerAngles = (current_layer.object_output.objects_placed_rot[placed_index]);
									
									if (current_layer.object_output.group_rotation_steps)
									{
										if (current_layer.object_output.group_rotation_step.x != 0)
										{
											// Adds a random whole number of steps within a turn.
											// For example, step 90 adds 0, 90, 180, 270 or 360
											// degrees.
											rotation.eulerAngles += new Vector3((Mathf.Round(UnityEngine.Random.Range(0, 360 / current_layer.object_output.group_rotation_step.x))) * current_layer.object_output.group_rotation_step.x, 0, 0);
										}
										if (current_layer.object_output.group_rotation_step.y != 0)
										{
											rotation.eulerAngles += new Vector3(0, (Mathf.Round(UnityEngine.Random.Range(0, 360 / current_layer.object_output.group_rotation_step.y))) * current_layer.object_output.group_rotation_step.y, 0);
										}
										if (current_layer.object_output.group_rotation_step.z != 0)
										{
											rotation.eulerAngles += new Vector3(0, 0, (Mathf.Round(UnityEngine.Random.Range(0, 360 / current_layer.object_output.group_rotation_step.z))) * current_layer.object_output.group_rotation_step.z);
										}
									}
								}
							}
							if (random_object.terrain_height)
							{
								// On terrain, y becomes the terrain height under the offset point
								// plus the terrain's world y plus the y offset. On mesh, a miss
								// drops the object.
								if (settings.showTerrains)
								{
									height_interpolated = preterrain.terrain.terrainData.GetInterpolatedHeight ((local_x_rot + position_offset.x) / preterrain.size.x, (local_y_rot + position_offset.z) / preterrain.size.z);
									position.y = height_interpolated + preterrain.terrain.transform.position.y + position_offset.y;
								}
								else
								{
									GetMeshHeightSlope (premesh, new Vector2(point_x + position_offset.x,point_y+ position_offset.z));
									if (!mesh_measure.hit)
									{
										count_layer += 1;
										continue;
									}
									height_interpolated = mesh_measure.height;
									degree = mesh_measure.degree * 90;
									position.y = height_interpolated + position_offset.y;
								}
							}
							// Any collider inside the sphere, raised by sphereOverlapHeight,
							// rejects the object.
							if ((random_object.sphereOverlapRadius > 0) && (Physics.OverlapSphere(new Vector3(position.x, position.y + random_object.sphereOverlapHeight, position.z), random_object.sphereOverlapRadius).Length) != 0)
							{
								count_layer += 1;
								continue;
							}
							
							// Sinks the object by slope times slopeY. On terrain, degree comes
							// from the slope sampled above; on mesh with terrain_height, it is
							// mesh_measure.degree * 90, as there.
							position.y = position.y - degree * random_object.slopeY;
							
							// scale.x is drawn first, and its fraction of the x range sets the
							// centre of the y and z ranges, widened by unlink times the x gain.
							// For example, x 1..2 drawn as 1.5, with y 1..3 and unlink_y 0, gives
							// y exactly 2. With unlink_y 1, y falls in 1.5..2.5.
							var scale_delta2 = random_object.scale_end.x - random_object.scale_start.x;
							scale.x = UnityEngine.Random.Range (random_object.scale_start.x, random_object.scale_end.x);
							var inverse_prefilter_lerp3 = 0f;
							var prefilter_delta2 = scale.x - random_object.scale_start.x;
							// 0 when scale_start.x equals scale_end.x.
							inverse_prefilter_lerp3 = scale_delta2 == 0 ? 0 : prefilter_delta2 / scale_delta2;
							var scale_delta3 = random_object.scale_end.y - random_object.scale_start.y;
							var scale_y2 = scale_delta3 * inverse_prefilter_lerp3 - random_object.unlink_y * prefilter_delta2 + random_object.scale_start.y;
							if (scale_y2 < random_object.scale_start.y)
							{
								scale_y2 = random_object.scale_start.y;
							}
							var scale_y3 = scale_delta3 * inverse_prefilter_lerp3 + random_object.unlink_y * prefilter_delta2 + random_object.scale_start.y;
							if (scale_y3 > random_object.scale_end.y)
							{
								scale_y3 = random_object.scale_end.y;
							}
							
							scale.y = UnityEngine.Random.Range(scale_y2,scale_y3);
							
							var scale_delta5 = random_object.scale_end.z - random_object.scale_start.z;
							var scale_z2 = scale_delta5 * inverse_prefilter_lerp3 - random_object.unlink_z * prefilter_delta2 + random_object.scale_start.z;
							if (scale_z2 < random_object.scale_start.z)
							{
								scale_z2 = random_object.scale_start.z;
							}
							var scale_z3 = scale_delta5 * inverse_prefilter_lerp3 + random_object.unlink_z * prefilter_delta2 + random_object.scale_start.z;
							if (scale_z3 > random_object.scale_end.z)
							{
								scale_z3 = random_object.scale_end.z;
							}
							scale.z = UnityEngine.Random.Range(scale_z2,scale_z3);
							
							//Object raycast
							if (random_object.raycast)
							{
								// A sphere hit on a masked layer drops the object, while a plain
								// ray hit only sets y. Both start at the grid point and ignore the
								// random offset.
								if (random_object.raycast_mode == raycast_mode_enum.SphereCast)
								{
									if (Physics.SphereCast (new Vector3(point_x+prelayer.prearea.step.x/2, (height*preterrain.size.y)+random_object.cast_height, prelayer.counter_y), random_object.ray_radius, random_object.ray_direction, out hit, random_object.ray_length, random_object.layerMask))
									{
										layerHit = (int)Mathf.Pow(2, hit.transform.gameObject.layer);
										if ((layerHit & random_object.layerMask) != 0)
										{
											count_layer += 1;
											continue;
										}
									}
								}
								else
								{
									if (Physics.Raycast(new Vector3(point_x+prelayer.prearea.step.x/2, random_object.cast_height, prelayer.counter_y), random_object.ray_direction, out hit, random_object.ray_length, random_object.layerMask))
									{
										layerHit = (int)Mathf.Pow(2, hit.transform.gameObject.layer);
										if ((layerHit & random_object.layerMask) != 0)
										{
											position.y = hit.point.y;
										}
									}
								}
							}
							
							if (random_object.pivot_center)
							{
								// The object is raised by half its y scale before group and source
								// scaling are applied.
								position.y = position.y + (scale.y/2);
							}
							var use_distance = false;
							// Any distance level or minimum distance turns on the check. The
							// minimum can be scaled by the object's own scale, the group scale or
							// the source's world scale.
							if ((random_object.distance_level != 0) || (random_object.min_distance.x != 0) || (random_object.min_distance.z != 0) || (random_object.min_distance.y != 0))
							{
								use_distance = true;
								object_info.position = position;
								object_info.rotation = rotation.eulerAngles;
								object_info.min_distance = random_object.min_distance;
								
								if (random_object.distance_include_scale)
								{
									object_info.min_distance = new Vector3(object_info.min_distance.x * scale.x, object_info.min_distance.y * scale.y, object_info.min_distance.z * scale.z);
								}
								//Include scale of object in group
								if (random_object.distance_include_scale_group)
								{
									object_info.min_distance = object_info.min_distance * current_layer.object_output.scale;
								}
								//Include scale of source object
								if (random_object.includeScale)
								{
									object_info.min_distance = Vector3.Scale(object_info.min_distance,random_object.object1.transform.lossyScale);
								}
								
								object_info.distance_rotation = random_object.distance_rotation_mode;
								object_info.distance_mode = random_object.distance_mode;
								
								switch (random_object.distance_level)
								{
									case distance_level_enum.Object:
											object_add = check_object_distance (random_object.objects_placed);
									break;
									
									case distance_level_enum.Layer:
											object_add = check_object_distance (current_layer.objects_placed);
									break;
									
									case distance_level_enum.LayerLevel:
											object_add = check_object_distance (prelayer3.objects_placed);
									break;
									
									case distance_level_enum.Global:
											object_add = check_object_distance (objects_placed);
									break;
								}
							}
							
							// Scale by group value
							scale *= current_layer.object_output.scale;
							
							//Scale by object value
							if (random_object.includeScale)
							{
								scale = Vector3.Scale(scale,random_object.object1.transform.localScale);
							}
							
							if (object_add)
							{
								// From here a nonOverlap layer claims the point for later layers.
								if (current_layer.nonOverlap)
								{
									overlap = true;
								}
								
								GameObject object2 = null;
								// With objectStream nothing is instantiated and object2 stays
								// null, but the counts and lists below are still updated.
								if (!random_object.objectStream)
								{
									object2 = null;
									// The object is created with no rotation, then turned, scaled
									// and left inactive. It is tracked in pointsRange and
									// placedObjects.
									object2 = Instantiate(random_object.object1, position, Quaternion.identity);
									
									//Add to list for check distance
									pointsRange.Add (new object_point_class (new Vector2(position.x,position.z), object2));
									
									//Set Objects
									
									if (random_object.lookAtObject != null)
									{
										// LookAt sets the facing, then the computed rotation's X
										// and Z replace the result's and its Y is added on top.
										object2.transform.LookAt(random_object.lookAtObject);
										object2.transform.eulerAngles = new Vector3(rotation.eulerAngles.x, object2.transform.eulerAngles.y + rotation.eulerAngles.y, rotation.eulerAngles.z);
									}
									else
									{
										object2.transform.rotation = rotation;
									}
									
									object2.transform.localScale = scale;
									object2.SetActive(false);
									placedObjects.Add (object2);
									
									//Set material index
									var material_index = 0;
									if (random_object.object_material.active)
									{
									 	material_index = random_object.object_material.set_material (object2, 0);
									}
									//Combine object when meashes do not exceed 255 or  combined by variable
									if (random_object.combine)
									{
										// A new combine parent is started when the count reaches
										// mesh_combine, or, without combine_total, at this
										// object's first placement in the prelayer. With
										// mesh_combine 100, each parent holds 100 objects.
										if (((random_object.object_material.combine_count[material_index] >= random_object.mesh_combine)) || (!random_object.combine_total && random_object.placed_prelayer == 0))
										{
											random_object.object_material.combine_count[material_index] = 0;
										}
										if (random_object.object_material.combine_count[material_index] == 0)
										{
											string mat_extend = null;
											
											if (random_object.object_material.material.Count > 1)
											{
												// The name gets _mat plus the index only when there
												// are several materials. Otherwise the null adds
												// nothing.
												mat_extend = "_mat" + material_index;
											}
											
											random_object.object_material.combine_parent[material_index] = Instantiate(Combine_Children);
											if (settings.parentObjectsTerrain)
											{
												random_object.object_material.combine_parent[material_index].transform.parent = preterrain.objectParent.transform;
											}
											else
											{
												random_object.object_material.combine_parent[material_index].transform.parent = random_object.parent;
											}
											
											if (random_object.combine_parent_name == String.Empty)
											{
												random_object.object_material.combine_parent[material_index].name = random_object.object1.name + mat_extend;
											}
											else
											{
												random_object.object_material.combine_parent[material_index].name = random_object.combine_parent_name + mat_extend;
											}
										}
										object2.transform.parent = random_object.object_material.combine_parent[material_index].transform;
									}
									else
									{
										if (settings.parentObjectsTerrain)
										{
											object2.transform.parent = preterrain.objectParent.transform;
										}
										else
										{
											object2.transform.parent = random_object.parent;
										}
									}
									
									random_object.object_material.combine_count[material_index] = random_object.object_material.combine_count[material_index] + 1;
									// The name uses the count before the increment below, so the
									// first object is named with _0.
									object2.name = random_object.object1.name + "_" + random_object.placed;
								}
								
								//Store in placed list for check distance
								if (use_distance)
								{
									// objects_placed_rot is filled only with group_rotation. While
									// that setting stays on, it matches objects_placed entry for
									// entry, so an index from check_object_rotate reads the right
									// rotation.
									current_layer.object_output.objects_placed.Add (position);
									
									if (current_layer.object_output.group_rotation)
									{
										current_layer.object_output.objects_placed_rot.Add (rotation.eulerAngles);
									}
								}
								
								// placed_prelayer feeds the place_max limit, and row_object_count
								// is reset when a call pauses.
								random_object.placed++;
								random_object.placed_prelayer++;
								current_layer.object_output.placed= current_layer.object_output.placed + 1;
								row_object_count ++;
								random_object.placed_reference.placed = random_object.placed;
								current_layer.object_output.placed_reference.placed = current_layer.object_output.placed;
								random_object.object2 = object2;
								
								//Start generate other layout if it exists
								if ((random_object.prelayer_created) && (prelayers[random_object.prelayer_index].prearea.active))
								{
									// Flushes this point before switching to the child area, then
									// places the child relative to the object.
									apply_point_output (prelayer3);
									set_object_child (random_object, rotation.eulerAngles);
									
									//Store old values
									prelayer3.x = prelayer3.x + prelayer3.prearea.step.x;
									prelayer3.y = prelayer3.counter_y;
									if (prelayer3.x <= prelayer.prearea.area.xMax)
									{
										prelayer3.break_x_value = prelayer3.x - prelayer3.prearea.area.x;
									}
									else
									{
										prelayer3.y = prelayer3.y - prelayer3.prearea.step.y;
										prelayer3.break_x_value = 0;
									}
									prelayer_stack.Add (random_object.prelayer_index);
									prelayer = prelayers[random_object.prelayer_index];
									
									//Update new values for child layer
									prelayer.prearea.area.x = position.x+prelayer.prearea.area_old.x*scale.x;
									prelayer.prearea.area.y = position.z+prelayer.prearea.area_old.y*scale.z;
									prelayer.prearea.area.width = prelayer.prearea.area_old.width*scale.x;
									prelayer.prearea.area.height = prelayer.prearea.area_old.height*scale.z;
									
									
									// rotation.y is the quaternion's y component, so this tests
									// for a rotation whose axis has a Y part, not an Euler angle.
									if (rotation.y != 0)
									{
										prelayer.prearea.rotation = rotation.eulerAngles;
										prelayer.prearea.rotation_active = true;
									}
									
									// Both steps become half the diagonal of step_old. For
									// example, 3 and 4 give 2.5.
									prelayer.prearea.step.y = Mathf.Sqrt(Mathf.Pow(prelayer.prearea.step_old.x,2)+Mathf.Pow(prelayer.prearea.step_old.y,2))/2;
									prelayer.prearea.step.x = prelayer.prearea.step.y;
									
									// The child rotates about the object and starts at its top
									// row. Return 3 hands control back so the next call walks the
									// child.
									prelayer.prearea.center = new Vector2(position.x, position.z);
									prelayer.y = prelayer.prearea.area.yMax;
									
									generate_error = false;
									return 3;
								}
							}
						}
						count_layer += 1;
						continue;
					}
					else if (current_layer.output == layer_output_enum.height)
					{
						//Store in heightmap
						// Heights from every height layer are summed, on export too (the terrain
						// then keeps its own heights).
						heights[heightmap_y, heightmap_x] =  heights[heightmap_y, heightmap_x] + filter_value * current_layer.strength;
					}
					
					//
					//Layer Post Filter Begin ==============================================================================
					//
					
					if (current_layer.output == layer_output_enum.splat)
					{
						// Several splat layers at one point add up in splat_layer, and splat is
						// cleared for the next layer.
						count_value = 0;
						while (count_value < preterrain.splat_length)
						{
							preterrain.splat_layer[count_value] = preterrain.splat_layer[count_value] + preterrain.splat[count_value];
							count_value++;
						}
						count_value = 0;
						while (count_value < preterrain.splat.Length)
						{
							preterrain.splat[count_value] = 0;
							count_value++;
						}
					}
					//Set color output in array buffer
					if (current_layer.output == layer_output_enum.color)
					{
						// Colour layers accumulate the same way, from color into color_layer.
						count_value = 0;
						while (count_value < preterrain.color_length)
						{
							preterrain.color_layer[count_value] = preterrain.color_layer[count_value] + preterrain.color[count_value];
							count_value++;
						}
						count_value = 0;
						while (count_value < preterrain.color_length)
						{
							preterrain.color[count_value] = 0;
							count_value++;
						}
					}
					count_layer += 1;
				}
				
				// Writes the point's accumulated buffers before the next point or the time check.
				apply_point_output (prelayer3);
				//
				//Layer Post Filter End ==============================================================================
				//
				
				if ((Time.realtimeSinceStartup - auto_speed_time) > (1/target_frame))
				{
					//Store old values for pause
					prelayer3.break_x_value = prelayer3.x - prelayer3.prearea.area.x + prelayer3.prearea.step.x;
					row_object_count = 0;
					break_x = true;
					prelayer3.y = prelayer3.counter_y;
					
					generate_time = Time.realtimeSinceStartup - generate_time_start;
					generate_error = false;
					return 4;
				}
				
				prelayer3.x = prelayer3.x + prelayer3.prearea.step.x;
			}
			
			// The next row starts at the left edge.
			prelayer3.break_x_value = 0;
			prelayer3.counter_y = prelayer3.counter_y - prelayer.prearea.step.y;
		}
		
		// Moves y below the last row of this batch so that the next call continues there.
		prelayer3.y = prelayer3.y - ((generate_speed + 1) * prelayer.prearea.step.y);
		generate_time = Time.realtimeSinceStartup - generate_time_start;
		generate_error = false;
		return 1;
	}

	/// <summary>
	/// Writes one point's buffered output: the splat and colour into their textures, or with
	/// button_export into the export texture and bytes. It runs at the end of each point, and
	/// before the child prelayer that a point starts.
	/// </summary>
	public virtual void apply_point_output (prelayer_class prelayer3)
	{
		if (button_export)
		{
			// Export writes one pixel per point into export_texture, and heights also go into
			// export_bytes.
			Color export_color = new Color();
			// A point writes only what its prelayer's layers give, so a child area's point writes nothing.
			bool colour = color_output && prelayer3.layer.Exists(l => l.output == layer_output_enum.color);
			bool splat = splat_output && prelayer3.layer.Exists(l => l.output == layer_output_enum.splat);
			//Apply data buffer to textures
			if (colour)
			{
				count_value = 0;
				while (count_value < 3)
				{
					export_color[count_value] = preterrain.color_layer[count_value];
					preterrain.color_layer[count_value] = 0;
					count_value++;
				}
			}
			// When both are on, splat overwrites the colour's first three channels.
			if (splat)
			{
				count_value = 0;
				while (count_value < 3)
				{
					export_color[count_value] = preterrain.splat_layer[count_value];
					preterrain.splat_layer[count_value] = 0;
					count_value++;
				}
			}
			if (heightmap_output)
			{
				// A 16-bit height is stored as two bytes, high byte first, in rows as wide
				// as the heightmap. For example with 33, x=1, y=2 goes to bytes 2+132 and 2+133.
				convert_16to8_bit(heights[heightmap_y, heightmap_x]);
				// Green holds the high byte and blue the low byte as fractions of 255, so 255 is
				// stored as 1.0.
				export_color[0] = 0;
				export_color[1] = ((byte_hi * 1.0f)/255.0f);
				export_color[2] = ((byte_lo * 1.0f)/255.0f);
				export_color[3] = 0;
				
				export_bytes[heightmap_x * 2 + heightmap_y * (int)preterrain.heightmap_resolution * 2] = (byte)byte_hi;
				export_bytes[heightmap_x * 2 + 1 + heightmap_y * (int)preterrain.heightmap_resolution * 2] = (byte)byte_lo;
			}
			if (colour || splat || heightmap_output)
			{
				// Heightmap export writes at the heightmap cell, and otherwise at the splat cell.
				export_texture.SetPixel(heightmap_output ? heightmap_x : map_x, heightmap_output ? heightmap_y : map_y, export_color);
			}
		}
		else
		{
			Color pixel = new Color();
			int layer = 0;
			//Write in textures or monobehaviour components
			if (splat_output)
			{
				var splat_sum = 0f;
				// Each alpha texture holds four weights, so 8 weights fill 2 textures.
				var splat_textures = preterrain.splat_layer.Length / 4;
				splat_sum = 0;
				count_value = 0;
				// Splat weights are divided by their sum so each pixel's channels add up
				// to 1. A point whose sum is zero (no splat layer ran there) writes no splat.
				while (count_value < preterrain.splat_layer.Length)
				{
					splat_sum += preterrain.splat_layer[count_value];
					count_value++;
				}
				layer = 0;
				while (layer < splat_textures)
				{
					count_value = 0;
					while (count_value < 4)
					{
						// For example, weights 2, 1, 1 and 0 with sum 4 give 0.5, 0.25, 0.25 and
						// 0. Each weight is cleared for the next point.
						pixel[count_value] = preterrain.splat_layer[layer * 4 + count_value] / splat_sum;
						preterrain.splat_layer[layer * 4 + count_value] = 0;
						count_value++;
					}
					if (splat_sum != 0)
					{
						preterrain.splat_alpha[layer].SetPixel(map_x,map_y,pixel);
					}
					layer++;
				}
			}
			// A point of a prelayer without a colour layer (a child area's) writes no colour.
			if (color_output && prelayer3.layer.Exists(l => l.output == layer_output_enum.color))
			{
				if (!settings.direct_colormap)
				{
					pixel[3] = 0;
					count_value = 0;
					while (count_value < 3)
					{
						pixel[count_value] = preterrain.color_layer[count_value];
						preterrain.color_layer[count_value] = 0;
						count_value++;
					}
					// After the splat loop, layer equals the number of splat textures, so colour
					// goes into the alphamap that follows them. Without splat_output it goes into
					// alphamap 0.
					preterrain.splat_alpha[layer].SetPixel(map_x,map_y,pixel);
				}
				else
				{
					// Direct colormap writes opaque colour into ColorGlobal instead.
					pixel[3] = 1;
					count_value = 0;
					while (count_value < 3)
					{
						pixel[count_value] = preterrain.color_layer[count_value];
						preterrain.color_layer[count_value] = 0;
						count_value++;
					}
					preterrain.ColorGlobal.SetPixel(map_x,map_y,pixel);
				}
			}
		}
	}
}
