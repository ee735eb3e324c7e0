/*
 * Covers the composer's helper tools: generating objects onto meshes by ray, converting terrains
 * to meshes, building normals across terrain borders, finding terrains by position, name or tile,
 * and formatting times. Each test reloads the scene before changing it. Several helpers need
 * get_terrains_position to run first, because they read the terrain positions it finds.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class TerrainToolTests : Harness
	{
		private static terraincomposer_save Composer { get { return Get<terraincomposer_save>("Composer"); } }

		[Fact]
		public void ObjectsAreGeneratedOnTheMeshesAtTheHeightTheRayFinds()
		{
			Run("load TerrainComposer");
			terraincomposer_save c = Composer;
			c.splat_output = c.color_output = c.tree_output = c.grass_output = false;
			Assert.Contains("Generate done", Run("call Composer TerrainDriver.GenerateMeshes", "frames 5"));
			// The meshes area covers 300 to 400 in x; the second mesh covers 360 to 400.
			Assert.Equal(new Rect(300f, 0f, 100f, 40f), c.meshes_area.area);
			Assert.Equal(new Rect(360f, 0f, 40f, 40f), c.meshes[1].area);
			Assert.Equal(resolution_mode_enum.Object, c.terrains[0].prearea.resolution_mode);
			Assert.Contains(c.placedObjects, o => o.transform.position.x < 340f);
			Assert.Contains(c.placedObjects, o => o.transform.position.x > 360f);
			// Objects take the height their ray hits: 5 on the first mesh and 8 on the second,
			// with none in the gap between 340 and 360.
			Assert.All(c.placedObjects, o => Assert.Equal(o.transform.position.x < 350f ? 5f : 8f, o.transform.position.y, 3));

			c.splat_output = c.color_output = c.tree_output = c.grass_output = true;
			Assert.Contains("Terrain1:", Run("call Composer TerrainDriver.Generate", "frames 5"));
			// A normal run on the same composer places objects only on the terrains again, between
			// 0 and 200.
			Assert.All(c.placedObjects, o => Assert.InRange(o.transform.position.x, 0f, 200f));

			c.GetMeshHeightSlope(c.meshes[0], new Vector2(320f, 20f));
			Assert.True(c.mesh_measure.hit);
			Assert.Equal(0f, c.mesh_measure.degree, 3);
			Assert.Same(c.meshes[0].transform, c.mesh_measure.transform);
			// x 350 lies in the gap between the meshes, so the ray misses.
			c.GetMeshHeightSlope(c.meshes[0], new Vector2(350f, 20f));
			Assert.False(c.mesh_measure.hit);
			c.meshes[0].gameObject.layer = 3;
			// With the mesh on layer 3 and meshes_layer holding only bit 3, the ray still hits.
			c.meshes_layer = 1 << 3;
			c.GetMeshHeightSlope(c.meshes[0], new Vector2(320f, 20f));
			Assert.True(c.mesh_measure.hit);

			// The same run on a freshly loaded scene places the same trees.
			TreeInstance[] trees = c.terrains[0].terrain.terrainData.treeInstances;
			Run("load TerrainComposer", "call Composer TerrainDriver.Generate", "frames 5");
			// A freshly loaded scene run with the same settings must give the same tree positions.
			Assert.Equal(Composer.terrains[0].terrain.terrainData.treeInstances.Select(t => t.position), trees.Select(t => t.position));
		}

		[Fact]
		public void TerrainsConvertToMeshesOnlyWhenAllAreFit()
		{
			Run("load TerrainComposer", "call Composer terraincomposer_save.convert_terrains_to_mesh");
			Assert.Equal(new[] { "Terrain1", "Terrain2" }, Engine.FindAny("Terrains Mesh").transform.Cast<Transform>().Select(t => t.name));
			Run("load TerrainComposer");
			terraincomposer_save c = Composer;
			c.terrains[0].active = false;
			// Inactive terrains are skipped: only Terrain2 becomes a mesh, and the message counts
			// 1.
			Assert.Equal("Converting 1 terrains to meshes done", c.convert_terrains_to_mesh());
			Assert.Null(Engine.FindAny("Terrains Mesh/Terrain1"));
			GameObject mesh = Engine.FindAny("Terrains Mesh/Terrain2");
			Vector3[] vertices = mesh.GetComponent<MeshFilter>().mesh.vertices;
			Assert.Equal(33 * 33, vertices.Length);
			Assert.Equal(new Vector3(100f, 0f, 0f), mesh.transform.position);
			// Vertices run row by row, 33 to a row, so vertex 5 * 33 + 32 has the height of sample
			// 32, 5.
			Assert.Equal(c.terrains[1].terrain.terrainData.GetHeight(32, 5), vertices[5 * 33 + 32].y);

			c.terrains.ForEach(t => t.active = false);
			// The checks run in this order: at least one active terrain, then a resolution of 33,
			// 65 or 129, then every terrain assigned.
			Assert.Equal("Please activate at least 1 terrain", c.convert_terrains_to_mesh());
			c.terrains[0].terrain.terrainData.heightmapResolution = 257;
			Assert.StartsWith("Can only convert 33, 65 and 129", c.convert_terrains_to_mesh());
			c.terrains[0].terrain = null;
			Assert.Equal("All terrains must be assigned", c.convert_terrains_to_mesh());
		}

		[Fact]
		public void NormalsFollowTheSlopeAcrossTheLeftBorder()
		{
			Run("load TerrainComposer");
			terraincomposer_save c = Composer;
			c.get_terrains_position();
			c.convert_terrains_to_mesh();
			List<vertex_class> vertices = c.terrains.Select(t => new vertex_class { vertices = Engine.FindAny("Terrains Mesh/" + t.name).GetComponent<MeshFilter>().mesh.vertices }).ToList();
			// 3.125 is the vertex spacing, 100 / 32. The expected normal, (-0.05, 1) normalized,
			// fits a slope of 0.05 in x.
			Vector3 inside = c.calc_normal(3.125f, vertices[1], 5 * 33 + 10, 33).normal;
			Assert.Equal(-0.05f / Mathf.Sqrt(1.0025f), inside.x, 3);
			Assert.Equal(1f / Mathf.Sqrt(1.0025f), inside.y, 3);
			// At the left border of terrain 2, the vertices of terrain 1 stand in for the missing
			// neighbours, so the normal must match the inside one.
			Vector3 border = c.calc_normal_border_left(c.terrains[1], 3.125f, vertices, 5, 33, c.terrains[1].size).normal;
			Assert.Equal(inside.x, border.x, 3);
			Assert.Equal(inside.y, border.y, 3);
			// Terrain 1 has no neighbour on its left, yet its edge normal must still be nearly
			// upright and lean toward negative x.
			Vector3 edge = c.calc_normal_border_left(c.terrains[0], 3.125f, vertices, 5, 33, c.terrains[0].size).normal;
			Assert.True(edge.y > 0.99f && edge.x < 0f);
		}

		[Fact]
		public void TerrainsAreFoundByPositionNameAndTile()
		{
			Run("load TerrainComposer");
			terraincomposer_save c = Composer;
			c.get_terrains_position();
			// x 150 lies on terrain 2 (index 1); x 250 is past both terrains, so the result is -1.
			Assert.Equal(1, c.find_terrain_by_position(new Vector3(150f, 0f, 20f)));
			Assert.Equal(-1, c.find_terrain_by_position(new Vector3(250f, 0f, 20f)));
			Assert.Equal(1, c.find_terrain_by_name(Engine.FindAny("Terrain2").GetComponent<Terrain>()));
			Assert.Equal(1, c.find_terrain(1, 0));
			// Terrain 1 is terrain 2's fourth neighbour entry and its left neighbour.
			Assert.Same(c.terrains[0], c.terrains[1].neighbors[3]);
			Assert.Equal(0, c.terrains[1].neighbor.left);

			c.terrainTiles = new Vector2(3f, 1f);
			c.calc_terrain_one_more_tile();
			Assert.Equal(3, c.terrain_tiles);
			Assert.Equal(new Vector2(1f, 0f), c.terrainInstances);
			Assert.Equal(1, c.terrain_instances);
			tile_class grid = new tile_class { x = 3, y = 3 };
			// In a 3 by 3 grid, index 7 is tile x 1, y 2, from 7 % 3 and 7 / 3, and
			// calc_terrain_index2 turns that tile back into 7.
			tile_class tile = c.calc_terrain_tile(7, grid);
			Assert.Equal(1, tile.x);
			Assert.Equal(2, tile.y);
			Assert.Equal(7, c.calc_terrain_index2(tile, grid));

			c.generate_error = false;
			// The first find_terrain 4 4 reorders the terrains and says so. After that, terrain
			// 2's tiles become 1, 1 and tile 1, 0 maps to index 0; a second call reports no
			// change.
			Assert.Contains("The order of the terrains has been changed", Run("call Composer terraincomposer_save.find_terrain 4 4"));
			Assert.Equal(new Vector2(1f, 1f), c.terrains[1].tiles);
			Assert.Equal(0, c.find_terrain(1, 0));
			Assert.DoesNotContain("order", Run("call Composer terraincomposer_save.find_terrain 4 4"));
		}

		[Fact]
		public void TimesReadAsSecondsOrMinutesAndTheLodManagerIsFoundByName()
		{
			Run("load TerrainComposer");
			terraincomposer_save c = Composer;
			// Under a minute only seconds with two decimals are shown. 125.456 becomes 2:05.45, or
			// 2:05 without decimals.
			Assert.Equal("45.50", c.sec_to_timeMin(45.5f, true));
			Assert.Equal("2:05.45", c.sec_to_timeMin(125.456f, true));
			Assert.Equal("2:05", c.sec_to_timeMin(125.456f, false));
			c.get_rtp_lodmanager();
			Assert.Same(Engine.FindAny("_RTP_LODmanager").GetComponent<RTP_LODmanager>(), c.rtpLod_script);
			Engine.FindAny("_RTP_LODmanager").SetActive(false);
			// Once the manager object is inactive, the lookup must leave RTP_LODmanager1 null.
			c.get_rtp_lodmanager();
			Assert.Null(c.RTP_LODmanager1);
		}
	}
}
