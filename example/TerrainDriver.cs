using UnityEngine;

namespace Example
{
	/// <summary>
	/// Does the part of TerrainComposer's missing window that runs a generation: begins it, then each
	/// frame calls generate_output (or generate_object) with the current prelayer while generate is set.
	/// Codes 2 (area done or child popped) and 3 (child pushed) go on at once; 1 and 4 wait for the next frame.
	/// When a terrain's export is signalled, it writes the export files.
	/// </summary>
	public class TerrainDriver : MonoBehaviour
	{
		public terraincomposer_save composer;
		public bool objectsOnly;

		public void Generate()
		{
			if (composer.heightmap_output && OtherOutputs)
			{
				Debug.Log("The heightmap is generated in a pass of its own: Generate with only the heightmap output on first");
				return;
			}
			composer.settings.showTerrains = true;
			Fit();
			Begin(composer.generate_begin());
		}

		private bool OtherOutputs { get { return composer.color_output || composer.splat_output || composer.tree_output || composer.grass_output || composer.object_output; } }

		/// <summary>Repeats the last run's heightmap pass, on the buffers that run prepared, when that run was heightmap-only and only the heightmap output is on.</summary>
		public void GenerateHeightmap()
		{
			if (composer.heights == null || !composer.only_heightmap || !composer.heightmap_output || OtherOutputs)
			{
				Debug.Log("GenerateHeightmap repeats a heightmap-only run: Generate with only the heightmap output on first, and keep it the only one on");
				return;
			}
			composer.prelayer_stack.Clear();
			Begin(composer.GenerateHeightmapBegin());
		}

		/// <summary>
		/// A full run starts with every terrain's area fitted to the terrain (the run moves it into
		/// world space) and its step picked afresh, and reads the terrains' heights unless
		/// generate_begin finds it heightmap-only.
		/// </summary>
		private void Fit()
		{
			composer.prelayer_stack.Clear();
			composer.only_heightmap = false;
			foreach (terrain_class t in composer.terrains)
			{
				if (t.terrain && t.terrain.terrainData) t.prearea.area = new Rect(0f, 0f, t.terrain.terrainData.size.x, t.terrain.terrainData.size.z);
				t.prearea.resolution_mode = resolution_mode_enum.Automatic;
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
			{
				// The next terrain's start makes new export bytes, so the finished terrain's are taken first.
				byte[] bytes = composer.export_bytes;
				code = objectsOnly ? composer.generate_object(composer.prelayer) : composer.generate_output(composer.prelayer);
				if (composer.generate_export == 1) Export(bytes);
			}
			if (!composer.generate) Report();
		}

		/// <summary>The export step: the finished terrain's heights as &lt;export_name&gt;.raw and its texture as &lt;export_name&gt;.png.</summary>
		private void Export(byte[] bytes)
		{
			composer.generate_export = 0;
			if (composer.heightmap_output) System.IO.File.WriteAllBytes(composer.export_name + ".raw", bytes);
			Texture2D texture = composer.export_texture;
			byte[] rgb = new byte[texture.width * texture.height * 3];
			for (int y = 0; y < texture.height; y++)
				for (int x = 0; x < texture.width; x++)
				{
					Color c = texture.GetPixel(x, texture.height - 1 - y);
					for (int i = 0; i < 3; i++) rgb[(y * texture.width + x) * 3 + i] = (byte)Mathf.RoundToInt(Mathf.Clamp01(c[i]) * 255f);
				}
			using (System.IO.FileStream png = System.IO.File.Create(composer.export_name + ".png"))
				new StbImageWriteSharp.ImageWriter().WritePng(rgb, texture.width, texture.height, StbImageWriteSharp.ColorComponents.RedGreenBlue, png);
			Debug.Log("Exported " + composer.export_name);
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
