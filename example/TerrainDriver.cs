using System.Collections.Generic;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Does the part of TerrainComposer's missing window that runs a generation: begins it, then each
	/// frame calls generate_output (or generate_object) with the current prelayer while generate is set.
	/// Codes 2 (area done or child popped) and 3 (child pushed) go on at once; 1 and 4 wait for the next frame.
	/// As the window does, it sends only the layers whose output is switched on.
	/// </summary>
	public class TerrainDriver : MonoBehaviour
	{
		public terraincomposer_save composer;
		public bool objectsOnly;
		private List<layer_class> layers;

		public void Generate()
		{
			Fit();
			Begin(composer.generate_begin());
		}

		public void GenerateHeightmap()
		{
			Outputs();
			Begin(composer.GenerateHeightmapBegin());
		}

		private void Outputs()
		{
			composer.prelayer_stack.Clear();
			prelayer_class root = composer.prelayers[0];
			if (layers == null) layers = new List<layer_class>(root.layer);
			bool[] on = { composer.heightmap_output, composer.color_output, composer.splat_output, composer.tree_output, composer.grass_output, composer.object_output };
			root.layer = layers.FindAll(l => on[(int)l.output]);
		}

		/// <summary>
		/// A full run starts with every terrain's area fitted to the terrain (the run moves it into
		/// world space).
		/// </summary>
		private void Fit()
		{
			Outputs();
			foreach (terrain_class t in composer.terrains)
			{
				if (t.terrain && t.terrain.terrainData) t.prearea.area = new Rect(0f, 0f, t.terrain.terrainData.size.x, t.terrain.terrainData.size.z);
			}
		}

		/// <summary>
		/// Generates over the meshes instead of the terrains: their areas, the object step on the first
		/// terrain's area, then the run starts on the first active mesh.
		/// </summary>
		public void GenerateMeshes()
		{
			Fit();
			composer.settings.showTerrains = false;
			composer.get_meshes_areas();
			composer.calc_total_mesh_area();
			composer.select_automatic_step_resolution_mesh(composer.terrains[0].prearea);
			int code = composer.generate_begin();
			composer.prelayer.count_terrain = 0;
			if (code == 1 && composer.find_mesh()) composer.generate_mesh_start();
			Begin(code);
		}

		private void Begin(int code)
		{
			composer.generate = code == 1;
			Debug.Log("Generate begin: " + code + (code < -2 ? " (" + composer.preterrain.name + ")" : ""));
		}

		private void Update()
		{
			if (!composer.generate) return;
			int code = 0;
			while (composer.generate && code != 1 && code != 4)
				code = objectsOnly ? composer.generate_object(composer.prelayer) : composer.generate_output(composer.prelayer);
			if (!composer.generate) Report();
		}

		/// <summary>Prints what each terrain's data holds after the run, and the objects placed.</summary>
		private void Report()
		{
			Debug.Log("Generate done: " + composer.placedObjects.Count + " objects placed");
			foreach (terrain_class t in composer.terrains)
			{
				TerrainData data = t.terrain.terrainData;
				int res = data.heightmapResolution;
				float[,] heights = data.GetHeights(0, 0, res, res);
				float[,,] maps = data.GetAlphamaps(0, 0, data.alphamapResolution, data.alphamapResolution);
				int[,] grass = data.GetDetailLayer(0, 0, data.detailResolution, data.detailResolution, 0);
				float grassTotal = 0f;
				foreach (int g in grass) grassTotal += g;
				Debug.Log(t.terrain.name + ": height " + heights[0, 0].ToString("0.###") + " .. " + heights[res - 1, res - 1].ToString("0.###")
					+ ", splat at the middle " + maps[16, 16, 0].ToString("0.##") + "/" + maps[16, 16, 1].ToString("0.##")
					+ ", grass " + grassTotal + ", trees " + data.treeInstances.Length);
			}
		}
	}
}
