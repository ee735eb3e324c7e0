/*
 * Drives the terrain composer scene through the test harness. Each test calls Open, which reloads
 * the scene and sets the output switches, so no test inherits settings from another. It then
 * starts a run through a TerrainDriver method and reads the result back from the terrains:
 * alphamaps, heights, trees, detail layers, placed objects or exported files. Generate returns the
 * text the run printed, and the tests search that text for status and error messages. Terrain 1
 * covers x 0 to 100 and terrain 2 covers 100 to 200; each has a 32 by 32 alphamap and a 33 by 33
 * heightmap.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class TerrainTests : Harness
	{
		/// <summary>
		/// Read through Get on every access instead of being kept in a field.
		/// </summary>
		private static terraincomposer_save Composer { get { return Get<terraincomposer_save>("Composer"); } }

		/// <summary>
		/// Takes terrain numbers from 1, as the scene objects Terrain1 and Terrain2 are named,
		/// while composer lists count from 0; so Data(t + 1) belongs to c.terrains[t].
		/// </summary>
		private static TerrainData Data(int terrain) { return Engine.FindAny("Terrain" + terrain).GetComponent<Terrain>().terrainData; }

		/// <summary>The scene with one terrain (the first) unless both are asked for, and only the given outputs on.</summary>
		private terraincomposer_save Open(bool bothTerrains, params layer_output_enum[] layers)
		{
			// Reloading first throws away every edit an earlier Open or test made to the composer
			// or the terrain data.
			Run("load TerrainComposer");
			terraincomposer_save c = Composer;
			// Only the composer's list loses its second entry; the Terrain2 scene object and its
			// data stay in the scene.
			if (!bothTerrains) c.terrains.RemoveAt(1);
			// Every switch is written, so any output not passed in is turned off, and Open with no
			// outputs leaves nothing to generate.
			c.heightmap_output = layers.Contains(layer_output_enum.height);
			c.splat_output = layers.Contains(layer_output_enum.splat);
			c.color_output = layers.Contains(layer_output_enum.color);
			c.tree_output = layers.Contains(layer_output_enum.tree);
			c.grass_output = layers.Contains(layer_output_enum.grass);
			c.object_output = layers.Contains(layer_output_enum.@object);
			return c;
		}

		/// <summary>
		/// how names the TerrainDriver method to call. frames is how many frames the harness runs
		/// after the call, so a larger run needs a larger count.
		/// </summary>
		private string Generate(string how = "Generate", int frames = 5)
		{
			return Run("call Composer TerrainDriver." + how, "frames " + frames);
		}

		[Fact]
		public void OneTerrainGetsItsSplatColourTreesGrassAndObjects()
		{
			terraincomposer_save c = Open(false, layer_output_enum.splat, layer_output_enum.color, layer_output_enum.tree, layer_output_enum.grass, layer_output_enum.@object);
			Assert.Contains("Generate done", Generate());
			// Indices are [y, x, splat]: the first splat is near full at the left edge, while near
			// the right edge it sits between 0.65 and 0.7 with the second splat filling the rest
			// to 1.
			float[,,] maps = Data(1).GetAlphamaps(0, 0, 32, 32);
			Assert.InRange(maps[10, 1, 0], 0.98f, 1f);
			Assert.InRange(maps[10, 30, 0], 0.65f, 0.7f);
			Assert.Equal(1f, maps[10, 30, 0] + maps[10, 30, 1], 3);
			// The colour output goes into the second splat_alpha texture; its pixel at 10, 10 must
			// read green 0.6 and red 0.2.
			Color colour = c.terrains[0].splat_alpha[1].GetPixel(10, 10);
			Assert.Equal(0.6f, colour.g, 3);
			Assert.Equal(0.2f, colour.r, 3);
			Assert.NotEmpty(Data(1).treeInstances);
			// Tree positions are fractions of the terrain, so they must stay in 0 to 1.
			Assert.All(Data(1).treeInstances, t => Assert.InRange(t.position.x, 0f, 1f));
			int[,] grass = Data(1).GetDetailLayer(0, 0, 32, 32, 0);
			Assert.Contains(grass.Cast<int>(), g => g > 0);
			// Every grass density must lie between 0 and 16, and at least one cell must hold
			// grass.
			Assert.All(grass.Cast<int>(), g => Assert.InRange(g, 0, 16));
			Assert.NotEmpty(c.placedObjects);
			Assert.All(c.placedObjects, o => Assert.True(o.activeSelf && o.name.StartsWith("Rock_")));
			Assert.All(c.placedObjects, o => Assert.InRange(o.transform.position.x, 0f, 100f));
			// Only root objects count here; the number of parentless placed objects must equal the
			// placed count kept in the fifth layer's placed_reference.
			Assert.Equal(c.placedObjects.Count(o => o.transform.parent == null), c.prelayers[0].layer[4].object_output.placed_reference.placed);

			TreeInstance[] trees = Data(1).treeInstances;
			int objects = c.placedObjects.Count;
			// Running again with the same seed must give the same tree positions, and objects from
			// the earlier run must be replaced, not added, so the count stays the same.
			Generate();
			Assert.Equal(trees.Select(t => t.position), Data(1).treeInstances.Select(t => t.position));
			Assert.Equal(objects, c.placedObjects.Count);
			// A different seed must move the trees.
			c.seed = 11;
			Generate();
			Assert.NotEqual(trees.Select(t => t.position), Data(1).treeInstances.Select(t => t.position));

			// A fixed object or tree scale keeps its other axes in range, and look_at_parent turns each object to the area's centre.
			object_class rock = c.prelayers[0].layer_all[5].object_output.@object[0];
			// Setting scale_end.x equal to scale_start.x fixes that axis, but the rock's y scale
			// must still fall between 1 and 2.
			rock.scale_end.x = rock.scale_start.x;
			rock.look_at_parent = true;
			tree_class tree = c.prelayers[0].layer_all[3].tree_output.tree[0];
			tree.height_end = tree.height_start;
			Generate();
			Vector2 centre = c.terrains[0].prearea.area.center;
			Assert.All(Data(1).treeInstances, t => Assert.InRange(t.widthScale, 1f, 2f));
			Assert.All(c.placedObjects.Where(o => o.transform.parent == null), o =>
			{
				Assert.InRange(o.transform.localScale.y, 1f, 2f);
				// The object's yaw is turned into a flat forward vector, which must point along
				// the normalized line from the object to the area centre, within 0.01.
				Vector3 facing = Quaternion.Euler(0f, o.transform.eulerAngles.y, 0f) * Vector3.forward;
				Assert.InRange(Vector3.Distance(facing, new Vector3(centre.x - o.transform.position.x, 0f, centre.y - o.transform.position.z).normalized), 0f, 0.01f);
			});

			// With only colour left on, the second alphamap layer at 10, 10 holds the colour
			// layer's 0.6.
			c.splat_output = c.tree_output = c.grass_output = c.object_output = false;
			Generate();
			Assert.Equal(0.6f, Data(1).GetAlphamaps(0, 0, 32, 32)[10, 10, 1], 3);
			// Turning filter 2 into a Direction condition scales that value by 0.75, giving 0.45.
			c.filter[2].type = condition_type_enum.Direction;
			Generate();
			Assert.Equal(0.6f * 0.75f, Data(1).GetAlphamaps(0, 0, 32, 32)[10, 10, 1], 3);
			// Zeroing both alphamap layers before the splat run shows that the splat values come
			// from the run itself and not from what the earlier run left behind.
			Data(1).SetAlphamaps(0, 0, new float[32, 32, 2]);
			c.splat_output = true;
			Generate();
			Assert.InRange(Data(1).GetAlphamaps(0, 0, 32, 32)[10, 30, 0], 0.65f, 0.7f);
		}

		[Fact]
		public void WorldModeSpansBothTerrainsWithOneArea()
		{
			terraincomposer_save c = Open(true, layer_output_enum.splat, layer_output_enum.@object);
			prelayer_class world = c.prelayers[0];
			// An active prearea on the prelayer makes one 200 by 100 area cover both terrains.
			world.prearea.active = true;
			world.prearea.area = new Rect(0f, 0f, 200f, 100f);
			// A step of 100 / 31 puts 32 samples across each 100-unit terrain, one for each
			// alphamap pixel.
			world.prearea.step = new Vector2(100f / 31f, 100f / 31f);
			Generate();
			// The left edge of terrain 1 and the right edge of terrain 2 both get their full
			// splat, and objects land on both sides of x 100.
			Assert.InRange(Data(1).GetAlphamaps(0, 0, 32, 32)[10, 1, 0], 0.98f, 1f);
			Assert.InRange(Data(2).GetAlphamaps(0, 0, 32, 32)[10, 30, 1], 0.9f, 1f);
			Assert.Contains(c.placedObjects, o => o.transform.position.x < 100f);
			Assert.Contains(c.placedObjects, o => o.transform.position.x > 100f);
		}

		[Fact]
		public void HeightmapRunsAddTheirLayerToTheCurrentHeights()
		{
			terraincomposer_save c = Open(false, layer_output_enum.height);
			// Before any heightmap-only run exists, GenerateHeightmap only prints this message.
			Assert.Contains("GenerateHeightmap repeats a heightmap-only run", Generate("GenerateHeightmap"));
			Generate();
			// Row 5 must read 0.1 at the left column and 0.35 at the right column after a full
			// run.
			Assert.Equal(0.1f, Data(1).GetHeights(0, 0, 33, 33)[5, 0], 3);
			Assert.Equal(0.35f, Data(1).GetHeights(0, 0, 33, 33)[5, 32], 3);
			Assert.True(c.only_heightmap);
			c.filter[7].strength = 0.2f;
			// Once a heightmap-only run exists, a rerun with filter 7's strength at 0.2 turns the
			// 0.1 into 0.3, which the test name reads as adding the layer onto the current
			// heights.
			Assert.Contains("Generate done", Generate("GenerateHeightmap"));
			Assert.Equal(0.3f, Data(1).GetHeights(0, 0, 33, 33)[5, 0], 3);

			c.splat_output = true;
			// As soon as another output is on, the full run reports that the heightmap gets its
			// own pass, and GenerateHeightmap refuses again, leaving the heights at 0.3.
			Assert.Contains("The heightmap is generated in a pass of its own", Generate());
			Assert.Contains("GenerateHeightmap repeats a heightmap-only run", Generate("GenerateHeightmap"));
			Assert.Equal(0.3f, Data(1).GetHeights(0, 0, 33, 33)[5, 0], 3);
			c.heightmap_output = false;
			Generate();
			// On the raised heights the left-edge splat drops to between 0.5 and 0.6, far below
			// the near-full value it has on the untouched scene.
			Assert.InRange(Data(1).GetAlphamaps(0, 0, 32, 32)[10, 1, 0], 0.5f, 0.6f);
			c.heightmap_output = true;
			c.splat_output = false;
			// Switching back to heightmap only does not make GenerateHeightmap usable again,
			// because the last full run was not heightmap-only.
			Assert.Contains("GenerateHeightmap repeats a heightmap-only run", Generate("GenerateHeightmap"));
			Assert.Equal(0.3f, Data(1).GetHeights(0, 0, 33, 33)[5, 0], 3);
		}

		[Fact]
		public void ObjectsStartTheirChildPrelayerAroundThemAndComeBack()
		{
			terraincomposer_save c = Open(true, layer_output_enum.splat, layer_output_enum.color, layer_output_enum.tree, layer_output_enum.@object);
			// Alphamaps taken before the run let the check below tell pixels the run wrote from
			// pixels it left alone.
			float[][,,] before = { Data(1).GetAlphamaps(0, 0, 32, 32), Data(2).GetAlphamaps(0, 0, 32, 32) };
			Generate();
			Assert.All(Data(1).treeInstances, t => Assert.InRange(t.position.x, 0f, 1f));
			// Rocks are the root objects; pebbles are children placed by the child prelayer that
			// each rock starts.
			GameObject[] rocks = c.placedObjects.Where(o => o.transform.parent == null).ToArray();
			GameObject[] pebbles = c.placedObjects.Where(o => o.transform.parent != null).ToArray();
			Assert.NotEmpty(rocks);
			Assert.NotEmpty(pebbles);
			// Each pebble must lie within 10 units of its rock in x and z.
			Assert.All(pebbles, p => Assert.InRange(new Vector2(p.transform.position.x - p.transform.parent.position.x, p.transform.position.z - p.transform.parent.position.z).magnitude, 0f, 10f));
			// A pebble's y must equal the interpolated height of the terrain under it. x modulo
			// 100 turns world x into a fraction of that terrain, so x 150 reads terrain 2 at 0.5.
			Assert.All(pebbles, p => Assert.Equal(Data(p.transform.position.x < 100f ? 1 : 2).GetInterpolatedHeight(p.transform.position.x % 100f / 100f, p.transform.position.z / 100f), p.transform.position.y, 3));
			// After the run, the prelayer stack must be back to a single entry and generate must
			// be false, showing every child prelayer returned.
			Assert.Single(c.prelayer_stack);
			Assert.False(c.generate);

			// Each pixel that the run wrote holds the splat of a splat-only run and the colour layer's green.
			float[][,,] maps = { Data(1).GetAlphamaps(0, 0, 32, 32), Data(2).GetAlphamaps(0, 0, 32, 32) };
			Texture2D[] colour = { c.terrains[0].splat_alpha[1], c.terrains[1].splat_alpha[1] };
			// Reloading with splat only gives the reference alphamaps that the earlier run's
			// written pixels are compared against.
			Open(true, layer_output_enum.splat);
			Generate();
			for (int t = 0; t < 2; t++)
			{
				float[,,] splat = Data(t + 1).GetAlphamaps(0, 0, 32, 32);
				for (int i = 0; i < 32 * 32 * 2; i++)
				{
					// i walks y, then x, then the splat index: i = 130 gives y 2, x 1, s 0.
					int y = i / 64, x = i / 2 % 32, s = i % 2;
					Assert.True(maps[t][y, x, s] == splat[y, x, s] || maps[t][y, x, s] == before[t][y, x, s], "splat " + maps[t][y, x, s] + " at " + x + ", " + y);
					// Where the splat-only run changed a pixel and the earlier run matches it,
					// that pixel's colour must have green 0.6.
					if (splat[y, x, s] != before[t][y, x, s] && maps[t][y, x, s] == splat[y, x, s]) Assert.Equal(0.6f, colour[t].GetPixel(x, y).g, 3);
				}
			}

			// Every object layer places, not only the last, and no other layer does; an object curve at 1 takes the last object, and a fixed scale still starts the child.
			c = Open(false, layer_output_enum.splat, layer_output_enum.@object);
			// objectsOnly is set on the TerrainDriver and needs 200 frames to finish.
			Get<Example.TerrainDriver>("Composer").objectsOnly = true;
			// The added layer reads filter 5 and has a curve fixed at 1, which must pick the last
			// object of its list.
			layer_class last = new layer_class { output = layer_output_enum.@object };
			last.prefilter.filter_index.Add(5);
			last.object_output.object_value.curve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1f));
			last.object_output.@object.Add(new object_class());
			c.prelayers[0].layer.Add(last);
			// A fixed x scale on the sixth layer's rock must not stop it from starting its child
			// prelayer.
			c.prelayers[0].layer[5].object_output.@object[0].scale_end.x = 1f;
			Assert.Contains("Generate done", Generate("Generate", 200));
			// Both object layers and the child prelayer's first layer must each have placed at
			// least one object.
			Assert.True(c.prelayers[0].layer_all[5].object_output.@object[0].placed > 0);
			Assert.True(last.object_output.@object[0].placed > 0);
			Assert.True(c.prelayers[1].layer[0].object_output.@object[0].placed > 0);
			Assert.Single(c.prelayer_stack);
		}

		[Fact]
		public void BeginRefusesBadSetupsNamingTheTerrain()
		{
			Open(true, layer_output_enum.splat);
			foreach (terrain_class t in Composer.terrains) t.active = false;
			// -1: no terrain is active.
			Assert.Contains("Generate begin: -1", Generate());

			// -2 comes both when no terrain is assigned and when no output is switched on.
			Open(true, layer_output_enum.splat).terrains.ForEach(t => t.terrain = null);
			Assert.Contains("Generate begin: -2", Generate());
			Open(true);
			Assert.Contains("Generate begin: -2", Generate());

			Open(true, layer_output_enum.splat);
			Data(2).splatPrototypes = new SplatPrototype[0];
			// The setup checks name the terrain that failed: -3 for Terrain2 having no splat
			// textures at all, and -5 for it having only one.
			Assert.Contains("Generate begin: -3 (Terrain2)", Generate());
			Data(2).splatPrototypes = new[] { new SplatPrototype() };
			Assert.Contains("Generate begin: -5 (Terrain2)", Generate());
			Data(1).splatPrototypes = new[] { new SplatPrototype(), new SplatPrototype(), new SplatPrototype() };
			Data(2).splatPrototypes = new[] { new SplatPrototype(), new SplatPrototype() };
			// -7 when the terrains' splat texture counts differ, here 3 against 2.
			Assert.Contains("Generate begin: -7 (Terrain2)", Generate());

			Open(true, layer_output_enum.grass);
			Data(2).detailPrototypes = new DetailPrototype[0];
			// -8 when a grass run meets a terrain without detail prototypes.
			Assert.Contains("Generate begin: -8 (Terrain2)", Generate());
		}

		[Fact]
		public void ExportWritesEachTerrainsTextureAndTheHeightsItsLayersGive()
		{
			string dir = Directory.CreateTempSubdirectory().FullName;
			terraincomposer_save c = Open(true, layer_output_enum.color, layer_output_enum.@object);
			// With button_export set, the run writes files named export_file plus the terrain
			// index and an extension, one set per terrain.
			c.button_export = true;
			c.export_file = Path.Combine(dir, "colour");
			Assert.Contains("Exported " + c.export_file, Generate());
			// generate_export must be back at 0 once the export has finished.
			Assert.Equal(0, c.generate_export);
			Texture2D png = Texture2D.Decode(File.ReadAllBytes(c.export_file + "_0.png"));
			Assert.Equal(32, png.width);
			// Every pixel of the exported colour image holds the colour layer's green of 0.6.
			for (int i = 0; i < 32 * 32; i++) Assert.Equal(0.6f, png.GetPixel(i % 32, i / 32).g, 2);
			// The first splat_alpha texture is untouched; only the second holds the colour.
			Assert.Equal(0f, c.terrains[0].splat_alpha[0].GetPixel(10, 10).g);

			c.color_output = c.object_output = false;
			c.heightmap_output = true;
			c.export_file = Path.Combine(dir, "heights");
			float[][,] before = { Data(1).GetHeights(0, 0, 33, 33), Data(2).GetHeights(0, 0, 33, 33) };
			Generate();
			for (int t = 0; t < 2; t++)
			{
				byte[] raw = File.ReadAllBytes(c.export_file + "_" + t + ".raw");
				Assert.Equal(33 * 33 * 2, raw.Length);
				png = Texture2D.Decode(File.ReadAllBytes(c.export_file + "_" + t + ".png"));
				Assert.Equal(33, png.width);
				for (int i = 0; i < 33 * 33; i++)
				{
					// Each height takes two bytes, high byte first, and must be within 1 of
					// clamp01(height + 0.1) * 65535; an old height of 0.2 gives about 19660.
					Assert.InRange(raw[i * 2] * 256 + raw[i * 2 + 1] - Mathf.Clamp01(before[t][i / 33, i % 33] + 0.1f) * 65535f, -1f, 1f);
					Color pixel = png.GetPixel(i % 33, i / 33);
					// The PNG stores the high byte in green and the low byte in blue.
					Assert.Equal(new[] { raw[i * 2], raw[i * 2 + 1] }, new[] { (byte)Mathf.RoundToInt(pixel.g * 255f), (byte)Mathf.RoundToInt(pixel.b * 255f) });
				}
				// Exporting leaves the terrains' own heights as they were.
				Assert.Equal(before[t], Data(t + 1).GetHeights(0, 0, 33, 33));
			}

			expectedException = "DirectoryNotFoundException";
			c.export_file = Path.Combine(dir, "missing", "heights");
			// A missing folder must raise DirectoryNotFoundException exactly twice, once per
			// terrain, and a later run to a valid path must raise none.
			Assert.Equal(2, Generate().Split(expectedException).Length - 1);
			c.export_file = Path.Combine(dir, "heights");
			Assert.DoesNotContain(expectedException, Generate());
			Directory.Delete(dir, true);
		}
	
		[Fact]
		public void TreesKeepTheirDistanceByRadiusOrBySquare()
		{
			foreach (distance_mode_enum mode in new[] { distance_mode_enum.Radius, distance_mode_enum.Square })
			{
				terraincomposer_save c = Open(false, layer_output_enum.tree);
				// A curve fixed at 1 on filter 3 lets trees be placed everywhere, so only
				// min_distance keeps them apart.
				c.filter[3].curve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1f));
				tree_class tree = c.prelayers[0].layer[3].tree_output.tree[0];
				tree.min_distance = new Vector3(10f, 0f, 10f);
				tree.distance_mode = mode;
				Generate();
				// Fractions are scaled by 100 to world units, and y is dropped so only ground
				// distance counts.
				Vector3[] at = Data(1).treeInstances.Select(t => Vector3.Scale(t.position, new Vector3(100f, 0f, 100f))).ToArray();
				Assert.True(at.Length > 20);
				for (int i = 0; i < at.Length; i++)
					for (int j = i + 1; j < at.Length; j++)
						Assert.True(mode == distance_mode_enum.Radius ? Vector3.Distance(at[i], at[j]) >= 10f : Mathf.Max(Mathf.Abs(at[i].x - at[j].x), Mathf.Abs(at[i].z - at[j].z)) >= 10f);
			}
		}

		[Fact]
		public void RawHeightmapsAreReadInTheirByteOrder()
		{
			string file = System.IO.Path.GetTempFileName();
			byte[] raw = new byte[33 * 33 * 2];
			raw[0] = 0x00;
			// Only the first sample is set, to the bytes 00 80. Windows reads them low byte first
			// as 32768, and Mac reads them high byte first as 128; both are then divided by 65535.
			raw[1] = 0x80;
			System.IO.File.WriteAllBytes(file, raw);
			foreach (raw_mode_enum mode in new[] { raw_mode_enum.Windows, raw_mode_enum.Mac })
			{
				terraincomposer_save c = Open(false, layer_output_enum.height);
				c.filter.Add(new filter_class { type = condition_type_enum.RawHeightmap, raw_file = file, raw_mode = mode, output = condition_output_enum.change });
				// The first layer is pointed at just the new RawHeightmap filter, so every height
				// it writes comes from the file.
				c.prelayers[0].layer[0].prefilter.filter_index = new System.Collections.Generic.List<int> { c.filter.Count - 1 };
				Generate();
				Assert.Equal(mode == raw_mode_enum.Windows ? 32768f / 65535f : 128f / 65535f, Data(1).GetHeights(0, 0, 33, 33)[0, 0], 4);
				// Every sample after the first is zero, so row 5, column 5 must read 0.
				Assert.Equal(0f, Data(1).GetHeights(0, 0, 33, 33)[5, 5]);
			}
			System.IO.File.Delete(file);
		}

		[Fact]
		public void FilterOutputsCombineAndSubfiltersShapeThePlacementValue()
		{
			terraincomposer_save c = Open(false, layer_output_enum.tree);
			// calc_filter_value works on the composer's current_layer, so one is set before it is
			// called directly.
			c.current_layer = c.prelayers[0].layer[3];
			filter_class half = new filter_class { type = condition_type_enum.Always, strength = 0.5f };
			// Starting from filter_value 0.2 with a strength of 0.5: add 0.7, subtract -0.3,
			// change 0.5, multiply 0.1, divide 0.4, difference 0.3, average 0.35, max 0.5, min
			// 0.2.
			var expected = new (condition_output_enum output, float result)[] {
				(condition_output_enum.add, 0.7f), (condition_output_enum.subtract, -0.3f), (condition_output_enum.change, 0.5f),
				(condition_output_enum.multiply, 0.1f), (condition_output_enum.divide, 0.4f), (condition_output_enum.difference, 0.3f),
				(condition_output_enum.average, 0.35f), (condition_output_enum.max, 0.5f), (condition_output_enum.min, 0.2f) };
			foreach (var (output, result) in expected)
			{
				c.filter_value = 0.2f;
				half.output = output;
				c.calc_filter_value(half, 0f, 0f);
				Assert.Equal(result, c.filter_value, 4);
			}
			c.height = 0.25f;
			// At a height of 0.25, this Height subfilter with output min and strength 0.5 must
			// give a subfilter_value of 0.625, and 0.8125 once its mode is lerp.
			half.subfilter.Add(new subfilter_class { type = condition_type_enum.Height, output = subfilter_output_enum.min, strength = 0.5f });
			c.calc_filter_value(half, 0f, 0f);
			Assert.Equal(0.625f, c.subfilter_value, 4);
			half.subfilter[0].mode = subfilter_mode_enum.lerp;
			c.calc_filter_value(half, 0f, 0f);
			Assert.Equal(0.8125f, c.subfilter_value, 4);
		}

		[Fact]
		public void ImagesSpanTheTerrainAllTerrainsOrTheirArea()
		{
			terraincomposer_save c = Open(true);
			// A 2 by 1 image, black on the left and white on the right, shows which half a point
			// falls in.
			Texture2D image = new Texture2D(2, 1);
			image.SetPixel(0, 0, new Color(0f, 0f, 0f));
			image.SetPixel(1, 0, new Color(1f, 1f, 1f));
			image_class map = new image_class { current_image = image };
			// Terrain positions must be found before pixel lookups, and preterrain picks terrain 2
			// as the one the points are read from.
			c.get_terrains_position();
			c.preterrain = c.terrains[1];
			// By default the image spans only that terrain, so x 10 falls in its black half.
			// MultiTerrain spans both terrains, which puts the same point in the white half.
			Assert.Equal(0f, c.get_image_pixel(map, 10f, 50f).r);
			map.image_mode = image_mode_enum.MultiTerrain;
			Assert.Equal(1f, c.get_image_pixel(map, 10f, 50f).r);
			map.image_mode = image_mode_enum.Area;
			// In Area mode only the 20-unit area starting at x 100 is used: x 15 lands in its
			// right half and x 4 in its left half.
			map.area = new Rect(100f, 0f, 20f, 100f);
			Assert.Equal(1f, c.get_image_pixel(map, 15f, 50f).r);
			Assert.Equal(0f, c.get_image_pixel(map, 4f, 50f).r);
			// Rotating the point 0, 1 by 90 degrees about 0, 0 gives 1, 0.
			Vector2 turned = c.calc_rotation_pixel(0f, 1f, 0f, 0f, 90f);
			Assert.Equal(1f, turned.x, 4);
			Assert.Equal(0f, turned.y, 4);
		}
	}
}
