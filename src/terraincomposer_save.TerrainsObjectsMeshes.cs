/*
 * Places objects across a grid of terrain tiles, row by row, and converts terrain heightmaps into
 * meshes with per-vertex normals. generate_object scans a prelayer area from its top row downward
 * in batches and returns a code to its caller: 1 when a batch is done, 2 when the prelayer is
 * finished, and 3 when a nested prelayer was entered. It keeps its resume point in the prelayer's
 * y and break_x_value, and its nesting in prelayer_stack and the prelayer field. For each point it
 * finds the tile, samples slope through calc_terrain_angle and height, runs the layer filters, and
 * decides placement, position, rotation and scale. convert_terrains_to_mesh checks every terrain
 * before calling convert_terrain_to_mesh for each active one. calc_normal and
 * calc_normal_border_left derive normals and tangents from such flattened vertex grids.
 */
using System.Collections.Generic;
using UnityEngine;

using System;

using Object = UnityEngine.Object;

public partial class terraincomposer_save : MonoBehaviour
{
    /// <summary>
    /// Returns the slope in degrees at local position (x, y) of preterrain1. It takes the height
    /// range of four samples at heightmap offsets ±smooth around the sample index found by
    /// truncation. Indices are Int16, so heightmap coordinates must stay within its range.
    /// </summary>
    public virtual float calc_terrain_angle(terrain_class preterrain1, float x, float y, int smooth)
    {
        Vector3 fSize = preterrain1.terrain.terrainData.size;
        float fResolution = preterrain1.terrain.terrainData.heightmapResolution;

        // Sample spacing uses size.x for both axes. For example, size.x 1000 and resolution 513
        // give 1000/512 ≈ 1.953, so x = 10 truncates to xpos 5.
        float fSpace = fSize.x / (fResolution - 1);
        Int16 xpos = (Int16)(x / fSpace);
        Int16 ypos = (Int16)(y / fSpace);

        // checking for borders
        bool border = false;
        // Corner 1 is (−,+), 2 is (+,+), 3 is (−,−) and 4 is (+,−) in x and y, and pT1..pT4 hold
        // the tile each corner is read from. With smooth 2 and xpos 5, the x indices are 3 and 7.
        Int16 fsx1 = (Int16)(xpos - smooth);
        Int16 fsy1 = (Int16)(ypos + smooth);
        terrain_class pT1 = preterrain1;

        Int16 fsx2 = (Int16)(xpos + smooth);
        Int16 fsy2 = (Int16)(ypos + smooth);
        terrain_class pT2 = preterrain1;

        Int16 fsx3 = (Int16)(xpos - smooth);
        Int16 fsy3 = (Int16)(ypos - smooth);
        terrain_class pT3 = preterrain1;

        Int16 fsx4 = (Int16)(xpos + smooth);
        Int16 fsy4 = (Int16)(ypos - smooth);
        terrain_class pT4 = preterrain1;

        // If both x edges are crossed, only the left one is handled.
        if (fsx1 < 0)
        {
            if (!(preterrain1.neighbors[3] is null))
            {
                // neighbors[3] supplies indices left of 0, counted back from its last column: −2
                // becomes resolution − 1 − 2, which is 510 for resolution 513.
                pT1 = preterrain1.neighbors[3];
                pT3 = pT1;
                fsx1 = (Int16)(fResolution - 1f + fsx1);
                fsx3 = fsx1;
                border = true;
            }
            else
            {
                // With no neighbour the window slides right and keeps its width of 2·smooth: xpos
                // 1 with smooth 3 turns −2..4 into 0..6.
                fsx2 -= fsx1;
                fsx4 = fsx2;
                fsx1 = 0;
                fsx3 = fsx1;
            }
        }
        else if (fsx2 > fResolution - 1f)
        {
            if (!(preterrain1.neighbors[1] is null))
            {
                pT2 = preterrain1.neighbors[1];
                pT4 = pT2;
                // Indices past the last column wrap into neighbors[1], so 514 with resolution 513
                // becomes 2.
                fsx2 -= (Int16)(fResolution - 1f);
                fsx4 = fsx2;
                border = true;
            }
            else
            {
                // Mirror of the left case: the window slides left so that it ends on the last
                // column, keeping its width.
                fsx1 -= (Int16)(fsx2 - (Int16)(fResolution - 1f));
                fsx3 = fsx1;
                fsx2 = (Int16)(fResolution - 1f);
                fsx4 = fsx2;
            }
        }

        // The y step starts from pT1 and pT2. When the x step already switched them to a side
        // neighbour, a window crossing a corner reads from that neighbour's lower or upper tile.
        if (fsy3 < 0)
        {
            if (!(pT1.neighbors[0] is null))
            {
                // Corners 3 and 4 move to the lower neighbours of corners 1 and 2; without a
                // diagonal tile corner 4 stays where it is.
                pT3 = pT1.neighbors[0];
                pT4 = pT2.neighbors[0] ?? pT4;
                fsy3 = (Int16)(fResolution - 1f + fsy3);
                fsy4 = fsy3;
                border = true;
            }
            else
            {
                // Without a lower neighbour the window slides up, so ypos 1 with smooth 3 goes
                // from −2..4 to 0..6.
                fsy1 -= fsy3;
                fsy2 = fsy1;
                fsy3 = 0;
                fsy4 = fsy3;
            }
        }
        else if (fsy1 > fResolution - 1f)
        {
            // Corners 1 and 2, whose y indices are shifted, move to the upper neighbours; without
            // a diagonal tile corner 1 stays where it is.
            if (!(pT2.neighbors[2] is null))
            {
                pT1 = pT1.neighbors[2] ?? pT1;
                pT2 = pT2.neighbors[2];
                // Same wrap as in x: upper-corner indices past the last row count from the start
                // of the upper tile.
                fsy1 -= (Int16)(fResolution - 1f);
                fsy2 = fsy1;
                border = true;
            }
            else
            {
                // Slides the window down so that its top is the last row, keeping its height of
                // 2·smooth.
                fsy3 -= (Int16)(fsy1 - (Int16)(fResolution - 1f));
                fsy4 = fsy3;
                fsy1 = (Int16)(fResolution - 1f);
                fsy2 = fsy1;
            }
        }

        float H1 = 0;
        float H2 = 0;
        float H3 = 0;
        float H4 = 0;

        // pT1..pT4 only change in branches that also set border, so the else branch reads the same
        // single tile they would hold.
        if (border)
        {
            H1 = pT1.terrain.terrainData.GetHeight(fsx1, fsy1);
            H2 = pT2.terrain.terrainData.GetHeight(fsx2, fsy2);
            H3 = pT3.terrain.terrainData.GetHeight(fsx3, fsy3);
            H4 = pT4.terrain.terrainData.GetHeight(fsx4, fsy4);
        }
        else
        {
            H1 = preterrain1.terrain.terrainData.GetHeight(fsx1, fsy1);
            H2 = preterrain1.terrain.terrainData.GetHeight(fsx2, fsy2);
            H3 = preterrain1.terrain.terrainData.GetHeight(fsx3, fsy3);
            H4 = preterrain1.terrain.terrainData.GetHeight(fsx4, fsy4);
        }

        // find max and min height generated by angle offset
        float height_min = 0;
        float height_max = 0;

        // Height range of the four samples; with H1..H4 of 2, 5, 3 and 7 it is 7 − 2 = 5.
        if (H1 > H2)
        {
            height_max = H1;
            height_min = H2;
        }
        else
        {
            height_max = H2;
            height_min = H1;
        }

        if (H3 > height_max)
        {
            height_max = H3;
        }

        if (H4 > height_max)
        {
            height_max = H4;
        }

        if (H3 < height_min)
        {
            height_min = H3;
        }

        if (H4 < height_min)
        {
            height_min = H4;
        }

        // set the end heights
        float height_difference = Mathf.Round((height_max - height_min) * (101 - settings.round_angle)) / (101 - settings.round_angle);

        // interpolate from angle_rad to angle_deg
        float distance = fSize.x / fResolution * (smooth * 2f + 1f);

        // height_difference was rounded to steps of 1/(101 − round_angle), so round_angle 91 gives
        // steps of 0.1 and 3.47 becomes 3.5. distance spans 2·smooth + 1 samples of
        // size.x/resolution. A difference of 9.75 over a distance of 9.75 returns 45.
        return Mathf.Atan(height_difference / distance) * Mathf.Rad2Deg;
    }

    /// <summary>
    /// Returns the index of the first terrain whose rect contains world x and z, or −1. Rects lie
    /// in the x–z plane, so position.y is ignored.
    /// </summary>
    public virtual int find_terrain_by_position(Vector3 position)
    {
        for (int fT = 0; fT < terrains.Count; fT++)
        {
            if (terrains[fT].rect.Contains(new Vector2(position.x, position.z)))
            {
                return fT;
            }
        }

        return -1;
    }

    /// <summary>
    /// Looks up a terrain by tile coordinates, comparing tile_y with tile_z. When nothing matches
    /// it returns 0, not −1. The log and tile reset run once until generate_error is cleared again,
    /// which generate_object does whenever a prelayer finishes.
    /// </summary>
    public virtual int find_terrain(int tile_x, int tile_y)
    {
        for (int fT = 0; fT < terrains.Count; fT++)
        {
            if (terrains[fT].tile_x == tile_x && terrains[fT].tile_z == tile_y)
            {
                return fT;
            }
        }

        if (generate_error is false)
        {
            Debug.Log("The order of the terrains has been changed! If you have more terrains please shift click <Fit All> in Terrain List -> Data -> Size.");
            generate_error = true;

            // Resets every terrain of script_base to a 1×1 tile at 0,0. After that, a lookup of
            // tile 0,0 matches the first terrain.
            reset_terrains_tiles(script_base);
        }

        return 0;
    }

    /// <summary>
    /// Needs at least one terrain, since it reads terrains[0]. With terrainTiles (3,3),
    /// terrains[0].tiles (2,2) and 4 terrains, it gives terrainInstances (1,1) and
    /// terrain_instances 5.
    /// </summary>
    public virtual void calc_terrain_needed_tiles()
    {
        terrainInstances = new Vector2(terrainTiles.x - terrains[0].tiles.x, terrainTiles.y - terrains[0].tiles.y);
        terrain_instances = (int)(terrainTiles.x * terrainTiles.y - terrains.Count);
    }

    /// <summary>
    /// Sets terrain_tiles to one more than terrains[0].tiles.x, then recalculates the needed
    /// counts.
    /// </summary>
    public virtual void calc_terrain_one_more_tile()
    {
        terrain_tiles = (int)(terrains[0].tiles.x + 1f);
        calc_terrain_needed_tiles();
    }

    /// <summary>
    /// Converts a row-major index to a tile using integer division. With tiles.x 3, index 7 gives y
    /// 2 and x 1, and calc_terrain_index2 turns that back into 1 + 2·3 = 7.
    /// </summary>
    public virtual tile_class calc_terrain_tile(int terrain_index, tile_class tiles)
    {
        tile_class return_tile = new tile_class();
        return_tile.y = terrain_index / tiles.x;
        return_tile.x = terrain_index - return_tile.y * tiles.x;
        return return_tile;
    }

    public virtual int calc_terrain_index2(tile_class tile, tile_class tiles)
    {
        return tile.x + tile.y * tiles.x;
    }

    /// <summary>
    /// Matches by the terrain GameObject's name, so with duplicate names the first listed wins.
    /// Entries with no terrain assigned fail Unity's object test before their name is read.
    /// </summary>
    public virtual int find_terrain_by_name(Terrain terrain)
    {
        string pName = terrain.name;

        for (int fT = 0; fT < terrains.Count; fT++)
        {
            if (terrains[fT].terrain && terrains[fT].terrain.name == pName)
            {
                return fT;
            }
        }

        return -1;
    }

    /// <summary>
    /// Loops over this instance's terrain count but writes to script_save.terrains, so script_save
    /// must hold at least as many entries.
    /// </summary>
    public virtual void reset_terrains_tiles(terraincomposer_save script_save)
    {
        for (int fT = 0; fT < terrains.Count; fT++)
        {
            script_save.terrains[fT].tiles = new Vector2(1f, 1f);
            script_save.terrains[fT].tile_x = 0f;
            script_save.terrains[fT].tile_z = 0f;
        }
    }

    /// <summary>
    /// Under a minute, 45.5 gives "45.50". Otherwise 125.678 gives "2:05.67" with display_seconds,
    /// or "2:05" without. The hundredths are truncated, not rounded.
    /// </summary>
    public virtual string sec_to_timeMin(float seconds, bool display_seconds)
    {
        int minutes = ((int)(seconds / 60f));
        seconds = (seconds - (minutes * 60));

        string time_min;

        if (minutes is 0)
        {
            time_min = seconds.ToString("F2");
        }
        else
        {
            int seconds2 = (int)seconds;
            seconds = seconds - seconds2;
            int fractions = ((int)(seconds * 100f));

            if (display_seconds)
            {
                time_min = minutes.ToString() + ":" + seconds2.ToString("D2") + "." + fractions.ToString("D2");
            }
            else
            {
                time_min = minutes.ToString() + ":" + seconds2.ToString("D2");
            }
        }
        return time_min;
    }

    /// <summary>
    /// Looks up the scene object named _RTP_LODmanager and, if it is found, its component by type
    /// name. If the object is absent, rtpLod_script keeps its earlier value.
    /// </summary>
    public virtual void get_rtp_lodmanager()
    {
        RTP_LODmanager1 = GameObject.Find("_RTP_LODmanager");

        if (RTP_LODmanager1)
        {
            rtpLod_script = RTP_LODmanager1.GetComponent("RTP_LODmanager");
        }
    }

    /// <summary>
    /// prelayer3 is the prelayer being scanned. Its counter_y walks the rows while y stays the
    /// batch start, and x and break_x_value track the column.
    /// </summary>
    public virtual int generate_object(prelayer_class prelayer3)
    {
        // frames is the call rate: 0.05 s since the previous call gives 20.
        frames = 1f / (Time.realtimeSinceStartup - auto_speed_time);
        auto_speed_time = Time.realtimeSinceStartup;
        break_x = false;
        row_object_count = 0;

        // counter_y is a helper value to not damage the original y
        prelayer3.counter_y = prelayer3.y;

        // Covers generate_speed + 1 rows per call. With generate_speed 4, step.y 2 and y 100, it
        // scans 100, 98, 96, 94 and 92, and the line after the loop moves y to 90. The step here
        // and in the row decrement comes from the prelayer field.
        while (prelayer3.counter_y >= prelayer3.y - (generate_speed * prelayer.prearea.step.y))
        {
            generate_call_time = Time.realtimeSinceStartup;
            float fY = prelayer3.counter_y;

            int ii = 0;

            // A row below area.yMin means this prelayer has no rows left.
            if (prelayer3.counter_y >= prelayer3.prearea.area.yMin)
            {
                // find on current row all terrains
                if (generate_world_mode || prelayer3.index > 0)
                {
                    for (ii = 0; ii < terrains.Count; ii++)
                    {
                        // The row test checks the passed area x together with fY, the current
                        // row.
                        if (terrains[ii].rect.Contains(new Vector2(terrains[ii].prearea.area.x, fY)))
                        {
                            terrains[ii].on_row = true;
                        }
                        else
                        {
                            terrains[ii].on_row = false;
                        }
                    }
                }

                // break_x_value resumes a row that a nested prelayer cut off; for a fresh row it
                // is 0.
                prelayer3.x = prelayer3.prearea.area.x + prelayer3.break_x_value;

                while (prelayer3.x <= prelayer3.prearea.area.xMax)
                {
                    float point_x = prelayer3.x;
                    float point_y = prelayer3.counter_y;

                    // In world mode or in a nested prelayer the point may lie on any tile, so the
                    // tile is looked up per point; otherwise the current preterrain is used as is.
                    if (generate_world_mode || prelayer3.index > 0)
                    {
                        // find current terrain tile
                        bool off_terrain = true;

                        for (ii = 0; ii < terrains.Count; ii++)
                        {
                            if (terrains[ii].rect.Contains(new Vector2(point_x, point_y)))
                            {
                                off_terrain = false;
                                preterrain = terrains[ii];
                                break;
                            }
                        }

                        // rotate position if rotated
                        if (off_terrain is false)
                        {
                            // The tile is chosen from the unrotated point. The point is rotated
                            // afterwards, so a rotated point is measured against the rect of the
                            // unrotated point's tile.
                            if (prelayer3.prearea.rotation_active)
                            {
                                Vector2 rotatedPixel = calc_rotation_pixel(point_x, point_y, prelayer3.prearea.center.x, prelayer3.prearea.center.y, prelayer3.prearea.rotation.y);
                                point_x = rotatedPixel.x;
                                point_y = rotatedPixel.y;
                            }
                        }
                        else
                        {
                            prelayer3.x += prelayer3.prearea.step.x;
                            continue;
                        }
                    }

                    // Coordinates are relative to the tile's rect. The _rot pair holds the same
                    // values and is the one the sampling below uses.
                    local_x = point_x - preterrain.rect.x;
                    local_y = point_y - preterrain.rect.y;
                    local_x_rot = point_x - preterrain.rect.x;
                    local_y_rot = point_y - preterrain.rect.y;

                    // degree and height are only refreshed when showTerrains is set; otherwise the
                    // previous point's values stay in these fields. The height sample index is
                    // local position divided by heightmap_conversion, and the sample is divided by
                    // size.y before strength and level are applied.
                    if (settings.showTerrains)
                    {
                        degree = calc_terrain_angle(preterrain, local_x_rot, local_y_rot, settings.smooth_angle) * settings.global_degree_strength + settings.global_degree_level;
                        height = preterrain.terrain.terrainData.GetHeight((int)(local_x_rot / preterrain.heightmap_conversion.x), (int)(local_y_rot / preterrain.heightmap_conversion.y)) / preterrain.size.y * settings.global_height_strength + settings.global_height_level;
                    }

                    // Drawn once per point, before any position seed is applied.
                    random_range = UnityEngine.Random.Range(0f, 1000f);

                    // Each object layer filters and places in turn; ii also offsets the position
                    // seed. The loop closes after the placement below.
                    for (ii = 0; ii < prelayer3.layer.Count; ii++)
                    {
                        current_layer = prelayer3.layer[ii];
                        // Each object layer resets filter_value to 0 and filter_strength to 1
                        // before its filters run.
                        if (current_layer.output != layer_output_enum.@object) continue;
                        filter_value = 0f;
                        filter_strength = 1f;

                        layer_x = local_x_rot;
                        layer_y = local_y_rot;

                    int i;
                    for (i = 0; i < current_layer.prefilter.filter_index.Count; i++)
                    {
                        // Filters run in prefilter order, with y passed before x.
                        calc_filter_value(filter[current_layer.prefilter.filter_index[i]], point_y, point_x);
                    }

                    // A product of zero or less gives no chance of placing, so the layer is
                    // skipped before any random draw.
                    if (subfilter_value * current_layer.strength * filter_strength <= 0)
                    {
                        continue;
                    }

                    // Clamp keeps a curve value of 1 on the last object.
                    int random_brush = (int)(current_layer.object_output.object_value.curve.Evaluate(filter_value) * current_layer.object_output.@object.Count);
                    // The curve maps filter_value to a share of the object list: with 4 objects, a
                    // curve value of 0.6 gives 2.4, which truncates to index 2.
                    object_class @object = current_layer.object_output.@object[Mathf.Clamp(random_brush, 0, current_layer.object_output.@object.Count - 1)];

                    // set a position seed
                    if (current_layer.positionSeed)
                    {
                        // The seed depends only on point and layer, so every later draw for this
                        // layer repeats on each run. When a coordinate is 0 the product would be 0
                        // for every layer, so the +1 form is used with an offset of
                        // 10000000·(ii+1). Seed 100, point (0, 5) and ii 0 give 90 + 6 + 10000000
                        // = 10000096.
                        if (point_y == 0f || point_x == 0f)
                        {
                            UnityEngine.Random.seed = (int)(seed - 10 + ((point_y + 1) * (point_x + 1)) + 10000000 * (ii + 1));
                        }
                        else
                        {
                            UnityEngine.Random.seed = (int)(seed - 10 + point_y * point_x * (ii + 1));
                        }
                    }

                    random_range2 = UnityEngine.Random.Range(0f, 1f);

                    // Places with a chance equal to the product, so 0.3 places about three times
                    // in ten.
                    if (random_range2 > subfilter_value * current_layer.strength * filter_strength)
                    {
                        continue;
                    }

                    place = true;

                    Quaternion temporary_rotation = Quaternion.identity;

                    // y starts at 0, so without terrain_height or a ray hit the object's y is just
                    // the random offset.
                    position = new Vector3(point_x, 0f, point_y);

                    Vector3 @random;
                    Vector3 position_start = @object.position_start;
                    Vector3 position_end = @object.position_end;
                    // One draw per axis between position_start and position_end. random_position
                    // adds up to one step of jitter in x and z.
                    @random.x = UnityEngine.Random.Range(position_start.x, position_end.x);
                    @random.y = UnityEngine.Random.Range(position_start.y, position_end.y);
                    @random.z = UnityEngine.Random.Range(position_start.z, position_end.z);

                    if (@object.random_position)
                    {
                        @random.x += UnityEngine.Random.Range(-prelayer3.prearea.step.x, prelayer3.prearea.step.x);
                        @random.z += UnityEngine.Random.Range(-prelayer3.prearea.step.y, prelayer3.prearea.step.y);
                    }

                    position += @random;

                    if (@object.terrain_rotate)
                    {
                        // The normal is sampled where the height is, at the random x and z offset.
                        Vector3 normal = preterrain.terrain.terrainData.GetInterpolatedNormal((local_x_rot + @random.x) / preterrain.size.x, (local_y_rot + @random.z) / preterrain.size.z);
                        // x and z are scaled by 2/3 so objects lean less than the slope. The
                        // normal (0.6, 0.8, 0) becomes (0.4, 0.8, 0), a tilt of about 26.6°
                        // instead of 36.9°.
                        normal.x = (normal.x / 3f) * 2f;
                        normal.z = (normal.z / 3f) * 2f;
                        temporary_rotation = Quaternion.FromToRotation(Vector3.up, normal);
                    }

                    // Random turns about x, y and z are multiplied on in that order, each about
                    // the axes already rotated, with parent_rotation applied last.
                    temporary_rotation *= Quaternion.AngleAxis(UnityEngine.Random.Range(@object.rotation_start.x, @object.rotation_end.x), Vector3.right);
                    temporary_rotation *= Quaternion.AngleAxis(UnityEngine.Random.Range(@object.rotation_start.y, @object.rotation_end.y), Vector3.up);
                    temporary_rotation *= Quaternion.AngleAxis(UnityEngine.Random.Range(@object.rotation_start.z, @object.rotation_end.z), Vector3.forward);
                    temporary_rotation *= Quaternion.Euler(@object.parent_rotation);

                    if (@object.terrain_height)
                    {
                        // The tile's transform y is added to the sampled height, and the random y
                        // offset goes on top.
                        height_interpolated = preterrain.terrain.terrainData.GetInterpolatedHeight((local_x_rot + @random.x) / preterrain.size.x, (local_y_rot + @random.z) / preterrain.size.z);
                        position.y = height_interpolated + preterrain.terrain.transform.position.y + @random.y;
                    }

                    // The width and length ranges are tied to the height fraction and widened by
                    // unlink_y and unlink_z. When scale_end.x equals scale_start.x, pre is 0.
                    float scale_value_height = @object.scale_end.x - @object.scale_start.x;
                    // Example: scale_start (1,1,1), scale_end (3,2,2) and unlink_y 0.25. If
                    // scale.x is drawn as 2, scale_diff_height is 1 and pre is 0.5.
                    scale.x = UnityEngine.Random.Range(@object.scale_start.x, @object.scale_end.x);
                    float scale_diff_height = scale.x - @object.scale_start.x;
                    float scale_diff_height_pre = scale_value_height == 0 ? 0 : scale_diff_height / scale_value_height;

                    float scale_value_width = @object.scale_end.y - @object.scale_start.y;
                    // Continuing the example, the value named _max is the lower bound, 0.5 − 0.25
                    // + 1 = 1.25. The value named _min is the upper bound, 0.5 + 0.25 + 1 = 1.75,
                    // so scale.y is drawn from 1.25..1.75. With unlink_y 0, both bounds are equal.
                    float scale_diff_width_max = scale_value_width * scale_diff_height_pre - @object.unlink_y * scale_diff_height + @object.scale_start.y;

                    if (scale_diff_width_max < @object.scale_start.y)
                    {
                        scale_diff_width_max = @object.scale_start.y;
                    }

                    float scale_diff_width_min = scale_value_width * scale_diff_height_pre + @object.unlink_y * scale_diff_height + @object.scale_start.y;

                    if (scale_diff_width_min > @object.scale_end.y)
                    {
                        scale_diff_width_min = @object.scale_end.y;
                    }

                    scale.y = UnityEngine.Random.Range(scale_diff_width_max, scale_diff_width_min);

                    float scale_value_length = @object.scale_end.z - @object.scale_start.z;
                    // Length repeats the width bounds with unlink_z and the z range.
                    float scale_diff_length_max = scale_value_length * scale_diff_height_pre - @object.unlink_z * scale_diff_height + @object.scale_start.z;

                    if (scale_diff_length_max < @object.scale_start.z)
                    {
                        scale_diff_length_max = @object.scale_start.z;
                    }

                    float scale_diff_length_min = scale_value_length * scale_diff_height_pre + @object.unlink_z * scale_diff_height + @object.scale_start.z;

                    if (scale_diff_length_min > @object.scale_end.z)
                    {
                        scale_diff_length_min = @object.scale_end.z;
                    }

                    scale.z = UnityEngine.Random.Range(scale_diff_length_max, scale_diff_length_min);

                    // The sphere starts cast_height above the position. The hit's layer becomes a
                    // bit (layer 8 gives 256), and only a hit on a layer in layerMask moves the
                    // object to the hit height, overriding the terrain height.
                    if (@object.raycast && Physics.SphereCast(position + new Vector3(0f, @object.cast_height, 0f), @object.ray_radius, @object.ray_direction, out hit, @object.ray_length))
                    {
                        layerHit = (int)Mathf.Pow(2, hit.transform.gameObject.layer);

                        if ((layerHit & @object.layerMask) != 0)
                        {
                            position.y = hit.point.y;
                        }
                    }

                    // Raises the object by half of scale.y before the output scale is applied
                    // below.
                    if (@object.pivot_center)
                    {
                        position.y += scale.y / 2f;
                    }

                    scale *= current_layer.object_output.scale;

                    if (place)
                    {
                        // Counts are kept per object, per object within this prelayer, and per
                        // layer output.
                        @object.placed = @object.placed + 1;
                        @object.placed_prelayer = @object.placed_prelayer + 1;
                        current_layer.object_output.placed = current_layer.object_output.placed + 1;

                        row_object_count++;

                        // An object that owns an active prelayer interrupts this scan. The steps
                        // below save where to resume and then start the nested prelayer.
                        if (@object.prelayer_created && prelayers[@object.prelayer_index].prearea.active)
                        {
                            set_object_child(@object, temporary_rotation.eulerAngles);

                            // The resume point is the next x in this row, or the start of the next
                            // row if the row is used up. With area.x 0 and x moved to 10,
                            // break_x_value becomes 10. The xMax test still reads the prelayer
                            // field before it is switched below.
                            prelayer3.x += prelayer3.prearea.step.x;
                            prelayer3.y = prelayer3.counter_y;

                            // calc the break between the x positions
                            if (prelayer3.x <= prelayer.prearea.area.xMax)
                            {
                                prelayer3.break_x_value = prelayer3.x - prelayer3.prearea.area.x;
                            }
                            else
                            {
                                prelayer3.y -= prelayer3.prearea.step.y;
                                prelayer3.break_x_value = 0f;
                            }

                            // Pushing the index before switching prelayer lets the finish branch
                            // pop back to the parent.
                            prelayer_stack.Add(@object.prelayer_index);
                            prelayer = prelayers[@object.prelayer_index];
                            // update pre layer

                            prelayer.prearea.area.x = position.x + (prelayer.prearea.area_old.x * scale.x);
                            // The nested area is area_old scaled by the object's x and z scale and
                            // offset from its position. area_old (−5, −5, 10, 10) with scale 2 at
                            // x 100 gives x 90 and width 20.
                            prelayer.prearea.area.y = position.z + (prelayer.prearea.area_old.y * scale.z); ;
                            prelayer.prearea.area.width = prelayer.prearea.area_old.width * scale.x;
                            prelayer.prearea.area.height = prelayer.prearea.area_old.height * scale.z;

                            // This tests the quaternion's y component, not an euler angle; with y
                            // at 0 the nested area keeps its earlier rotation settings.
                            if (temporary_rotation.y != 0)
                            {
                                prelayer.prearea.rotation = temporary_rotation.eulerAngles;
                                prelayer.prearea.rotation_active = true;
                            }

                            // Both steps become half the diagonal of step_old, so (4, 3) gives 5 /
                            // 2 = 2.5.
                            prelayer.prearea.step.y = Mathf.Sqrt(Mathf.Pow(prelayer.prearea.step_old.x, 2f) + Mathf.Pow(prelayer.prearea.step_old.y, 2f)) / 2f;
                            prelayer.prearea.step.x = prelayer.prearea.step.y;

                            prelayer.prearea.center = new Vector2(position.x, position.z);

                            // The nested scan starts at its top row, and returning 3 hands control
                            // back to the caller.
                            prelayer.y = prelayer.prearea.area.yMax;

                            return 3; // jump back with continue
                        }
                    }
                    } // layer loop
                    prelayer3.x += prelayer3.prearea.step.x;
                }

                prelayer3.counter_y -= prelayer.prearea.step.y;
            }
            else
            {
                // A nested prelayer is finished: it is popped, and the parent becomes current
                // again, resuming from its saved y and break_x_value.
                if (prelayer_stack.Count > 1)
                {
                    prelayer_stack.RemoveAt(prelayer_stack.Count - 1);
                    prelayer = prelayers[prelayer_stack[prelayer_stack.Count - 1]];
                    generate_error = false;

                    return 2; // jump back with break
                }
                else
                {
                    // World mode applies all tiles at once and clears generate, so the per-terrain
                    // advance below is skipped.
                    if (generate_world_mode)
                    {
                        generate = false;
                        for (int count_terrain = 0; count_terrain < terrains.Count; count_terrain++)
                        {
                            terrain_apply(terrains[count_terrain]);
                        }
                    }

                    generate_time = Time.realtimeSinceStartup - generate_time_start;

                    // Otherwise generation moves to the next terrain while find_terrain(false)
                    // reports one, and ends when it does not.
                    if (generate)
                    {
                        prelayer3.count_terrain++;

                        if (find_terrain(false))
                        {
                            preterrain = terrains[prelayer3.count_terrain];
                            generate_terrain_start();
                        }
                        else
                        {
                            generate = false;
                            generateDone = true;
                        }
                    }

                    generate_error = false;

                    return 2; // jump back with break
                }
            }

        }

        // Moves the batch start past the generate_speed + 1 rows just scanned.
        prelayer3.y -= ((generate_speed + 1) * prelayer.prearea.step.y);
        generate_time = Time.realtimeSinceStartup - generate_time_start;

        return 1; // jump back outside while loop
    }

    /// <summary>
    /// Checks every terrain before creating any GameObject and returns the first problem found as a
    /// message. A heightmap of at most 129 keeps the vertex count at 129² = 16641 or less, within
    /// Unity's default 16-bit mesh index limit of 65535; 257² = 66049 would exceed it.
    /// </summary>
    public virtual string convert_terrains_to_mesh()
    {
        List<vertex_class> vertices = new List<vertex_class>();

        int resolution = 0;
        int count_terrain = 0;

        List<Mesh> meshes = new List<Mesh>();

        terrain_class preterrain1 = terrains[0];

        Vector3 size, temp_size;
        temp_size = new Vector3();
        size = temp_size;

        // Create meshes
        int active_terrains = 0;

        for (count_terrain = 0; count_terrain < terrains.Count; count_terrain++)
        {
            if (!terrains[count_terrain].terrain)
            {
                return "All terrains must be assigned";
            }

            if (!terrains[count_terrain].terrain.terrainData)
            {
                return "All terrainData's must be assigned";
            }

            if (terrains[count_terrain].terrain.terrainData.heightmapResolution > 129)
            {
                return "Can only convert 33, 65 and 129 heightmap resolution at the moment";
            }

            if (terrains[count_terrain].active)
            {
                active_terrains++;
            }
        }

        if (active_terrains == 0)
        {
            return "Please activate at least 1 terrain";
        }

        int converted = 0;

        // The parent for all converted meshes, created only after every check has passed.
        GameObject preGameObject = new GameObject();
        preGameObject.name = "Terrains Mesh";

        for (int preterrain_all = 0; preterrain_all < terrains.Count; preterrain_all++)
        {
            if (terrains[preterrain_all].active)
            {
                resolution = terrains[preterrain_all].terrain.terrainData.heightmapResolution;

                size = preterrain1.terrain.terrainData.size;
                temp_size.x = size.x / (resolution - 1f);
                temp_size.z = terrains[0].terrain.terrainData.size.z / (resolution - 1f);
                temp_size.y = terrains[0].terrain.terrainData.size.y;

                terrains[preterrain_all].index = preterrain_all;

                // meshes and vertices are indexed by converted, which counts only active tiles, so
                // with tile 0 inactive, meshes[0] belongs to tile 1. The checks above ensure
                // convert_terrain_to_mesh does not return null here.
                meshes.Add(convert_terrain_to_mesh(terrains[preterrain_all], preGameObject));
                vertices.Add(new vertex_class());
                vertices[converted].vertices = meshes[converted].vertices;
                converted++;
            }
        }

        return "Converting " + converted.ToString() + " terrains to meshes done";
    }

    /// <summary>
    /// Builds a res × res grid mesh from the heightmap under parent, placed at the terrain's
    /// position. If terrain or terrainData is missing it returns null and creates nothing.
    /// </summary>
    public virtual Mesh convert_terrain_to_mesh(terrain_class preterrain1, GameObject parent)
    {
        if (preterrain1.terrain && preterrain1.terrain.terrainData)
        {
            int res = preterrain1.terrain.terrainData.heightmapResolution;
            Vector3[] vertices = new Vector3[res * res];
            int vertices_count = 0;

            Vector2[] uvs1 = new Vector2[vertices.Length];

            float size_x = preterrain1.terrain.terrainData.size.x / (res - 1);
            float size_z = preterrain1.terrain.terrainData.size.z / (res - 1);
            float size_y = preterrain1.terrain.terrainData.size.y;

            int x = 0;
            int y = 0;

            float height_temp;
            height_temp = preterrain1.terrain.terrainData.size.y;

            Vector3 terrain_position;
            terrain_position = preterrain1.terrain.transform.position;

            // Outer x walks rows along z and inner y walks columns along x, so the vertex index is
            // x·res + y and GetHeight(y, x) reads column y of row x. With res 33 and size 1000 the
            // spacing is 31.25. UVs divide by res, so the last vertex gets 32/33 ≈ 0.97.
            for (x = 0; x < res; x++)
            {
                for (y = 0; y < res; y++)
                {
                    vertices[vertices_count] = new Vector3(y * size_x, preterrain1.terrain.terrainData.GetHeight(y, x), x * size_z);
                    uvs1[vertices_count++] = new Vector2(y * 1f / res, x * 1f / res);
                }
            }

            int[] tris = new int[vertices.Length * 6];
            int preIndex = 0;

            int cell = 0;

            // Each cell writes two triangles. With res 33, cell 0 gives (1, 0, 33) and (1, 33,
            // 34).
            for (x = 0; x < res - 1; x++)
            {
                for (y = 0; y < res - 1; y++)
                {
                    cell = x * res + y;
                    tris[preIndex++] = cell + 1;
                    tris[preIndex++] = cell;
                    tris[preIndex++] = cell + res;
                    tris[preIndex++] = cell + 1;
                    tris[preIndex++] = cell + res;
                    tris[preIndex++] = cell + res + 1;
                }
            }

            GameObject newGameObject = new GameObject();
            newGameObject.transform.position = preterrain1.terrain.transform.position;
            newGameObject.transform.parent = parent.transform;
            newGameObject.name = preterrain1.name;

            // Vertices are assigned before triangles because Unity rejects triangle indices beyond
            // the current vertex count.
            Mesh mesh = new Mesh();
            MeshFilter preMeshFilter = (MeshFilter)newGameObject.AddComponent(typeof(MeshFilter));
            MeshRenderer preMeshRenderer = (MeshRenderer)newGameObject.AddComponent(typeof(MeshRenderer));
            preMeshRenderer.material = settings.mesh_material;

            preMeshFilter.mesh = mesh;
            mesh.vertices = vertices;

            mesh.triangles = tris;
            mesh.uv = uvs1;

            return mesh;
        }

        return null;
    }

    /// <summary>
    /// Returns the 8-neighbour normal for vertex pos of a flattened grid with rows of resolution
    /// vertices. pos must not lie on the first or last row or column: the reads reach one row and
    /// one column either side, and at a side column pos ± 1 lands on the adjacent row.
    /// </summary>
    public virtual normal_class calc_normal(float space, vertex_class vertex, int pos, int resolution)
    {
        normal_class normal = new normal_class();

        Vector3 pos00;
        Vector3 posm1m1;
        Vector3 posm0m1;
        Vector3 posp1m1;
        Vector3 posm1p0;
        Vector3 posp1p0;
        Vector3 posm1p1;
        Vector3 posp0p1;
        Vector3 posp1p1;
        Vector3 pos_n;

        Vector3 temp_pos_n;

        Vector4 tangent;

        float q1 = 0;
        float q2 = 0;

        pos00 = vertex.vertices[pos];
        posm1m1 = vertex.vertices[pos - resolution - 1];
        posm0m1 = vertex.vertices[pos - resolution];
        posp1m1 = vertex.vertices[pos - resolution + 1];
        posm1p0 = vertex.vertices[pos - 1];

        posp1p0 = vertex.vertices[pos + 1];
        posm1p1 = vertex.vertices[pos + resolution - 1];
        posp0p1 = vertex.vertices[pos + resolution];
        posp1p1 = vertex.vertices[pos + resolution + 1];

        // calculation of the vertex normal
        pos_n = Vector3.Cross(posm1m1 - pos00, posm0m1 - pos00);
        pos_n += Vector3.Cross(posm0m1 - pos00, posp1m1 - pos00);
        pos_n += Vector3.Cross(posm1p0 - pos00, posm1m1 - pos00);
        pos_n += Vector3.Cross(posp1m1 - pos00, posp1p0 - pos00);
        pos_n += Vector3.Cross(posm1p1 - pos00, posm1p0 - pos00);
        pos_n += Vector3.Cross(posp1p0 - pos00, posp1p1 - pos00);
        pos_n += Vector3.Cross(posp0p1 - pos00, posm1p1 - pos00);
        pos_n += Vector3.Cross(posp1p1 - pos00, posp0p1 - pos00);

        temp_pos_n = pos_n / 8f;
        pos_n = temp_pos_n.normalized;

        // The winding of the cross products makes the sum point down, so it is turned round.
        pos_n = pos_n * -1;
        normal.normal = pos_n;

        // The tangent slope comes only from the left and right neighbours.
        q1 = posm1p0.y;
        q2 = posp1p0.y;

        // calculation of the tangent
        // crosspoint calculation:
        tangent = new Vector4(-(space), (q2 - q1), 0f, -(space));
        // Normalized as a Vector4, so w shrinks too: space 1 on flat ground gives (−1, 0, 0,
        // −1)/√2 ≈ (−0.707, 0, 0, −0.707).
        normal.tangent = tangent.normalized;

        return normal;
    }

    /// <summary>
    /// Returns the normal for column 0 of row y in tile preterrain1.index. The three left samples
    /// come from column resolution − 2 of tile neighbor.left, one step inside its last column. y
    /// must be between 1 and resolution − 2.
    /// </summary>
    public virtual normal_class calc_normal_border_left(terrain_class preterrain1, float space, List<vertex_class> vertex, int y, int resolution, Vector3 size)
    {
        normal_class normal = new normal_class();

        Vector3 pos00;
        Vector3 posm1m1 = default(Vector3);
        Vector3 posm0m1;
        Vector3 posp1m1;
        Vector3 posm1p0 = default(Vector3);
        Vector3 posp1p0;
        Vector3 posm1p1 = default(Vector3);
        Vector3 posp0p1;
        Vector3 posp1p1;

        Vector3 pos_n;
        Vector3 temp_pos_n;

        bool posm1m1_active = true;
        bool posm0m1_active = true;
        bool posp1m1_active = true;
        bool posm1p0_active = true;
        bool posm1p1_active = true;
        bool posp0p1_active = true;
        bool posp1p1_active = true;

        Vector3 special_temp;
        special_temp = Vector3.zero;

        Vector4 tangent;

        float q1 = 0;
        float q2 = 0;
        float q_count = 0;

        pos00 = vertex[preterrain1.index].vertices[y * resolution];

        if (preterrain1.neighbor.left > -1)
        {
            // Left samples are shifted by −size.x so that they sit left of this tile's local
            // origin.
            posm1m1 = vertex[preterrain1.neighbor.left].vertices[((resolution - 2) + (y - 1) * resolution)] - new Vector3(size.x, 0, 0);
            posm1p0 = vertex[preterrain1.neighbor.left].vertices[((resolution - 2) + y * resolution)] - new Vector3(size.x, 0, 0);
            posm1p1 = vertex[preterrain1.neighbor.left].vertices[((resolution - 2) + (y + 1) * resolution)] - new Vector3(size.x, 0, 0);
        }
        else
        {
            // Without a left neighbour, the three left samples drop out.
            posm1m1_active = false;
            posm1p0_active = false;
            posm1p1_active = false;
        }

        posm0m1 = vertex[preterrain1.index].vertices[(y - 1) * resolution];
        posp1m1 = vertex[preterrain1.index].vertices[1 + (y - 1) * resolution];
        posp0p1 = vertex[preterrain1.index].vertices[(y + 1) * resolution];
        posp1p1 = vertex[preterrain1.index].vertices[1 + (y + 1) * resolution];
        posp1p0 = vertex[preterrain1.index].vertices[1 + y * resolution];

        // calculation of the vertex normal
        if (posm1m1_active)
        {
            // Only the flags for the left samples are ever cleared, so q_count is 8 with a left
            // neighbour and 4 without, counting the faces that touch no left sample. It is never
            // 0.
            if (posm0m1_active)
            {
                special_temp = Vector3.Cross(posm1m1 - pos00, posm0m1 - pos00);
                q_count++;
            }
        }

        if (posm0m1_active)
        {
            if (posp1m1_active)
            {
                special_temp += Vector3.Cross(posm0m1 - pos00, posp1m1 - pos00);
                q_count++;
            }
        }

        if (posm1p0_active)
        {
            if (posm1m1_active)
            {
                special_temp += Vector3.Cross(posm1p0 - pos00, posm1m1 - pos00);
                q_count++;
            }
        }

        if (posp1m1_active)
        {
            special_temp += Vector3.Cross(posp1m1 - pos00, posp1p0 - pos00);
            q_count++;
        }

        if (posm1p1_active)
        {
            if (posm1p0_active)
            {
                special_temp += Vector3.Cross(posm1p1 - pos00, posm1p0 - pos00);
                q_count++;
            }
        }

        if (posp1p1_active)
        {
            special_temp += Vector3.Cross(posp1p0 - pos00, posp1p1 - pos00);
            q_count++;
        }

        if (posp0p1_active)
        {
            if (posm1p1_active)
            {
                special_temp += Vector3.Cross(posp0p1 - pos00, posm1p1 - pos00);
                q_count++;
            }
        }

        if (posp1p1_active && posp0p1_active)
        {
            special_temp += Vector3.Cross(posp1p1 - pos00, posp0p1 - pos00);
            q_count++;
        }

        temp_pos_n = special_temp / q_count;
        pos_n = temp_pos_n.normalized;

        pos_n = pos_n * -1;
        normal.normal = pos_n;

        // Without the left sample, the tangent slope uses this vertex's own height as its left
        // end.
        if (posm1p0_active)
        {
            q1 = posm1p0.y;
        }
        else
        {
            q1 = pos00.y;
        }

        q2 = posp1p0.y;

        // calculation of the tangent
        // crosspoint calculation:
        tangent = new Vector4(-(space), q2 - q1, 0f, -(space));
        normal.tangent = tangent.normalized;

        return normal;
    }
}
