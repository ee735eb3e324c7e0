using UnityEngine;

namespace Example
{
	/// <summary>
	/// Does the part of TerrainComposer's missing window that runs a generation: begins it, then each
	/// frame calls generate_output (or generate_object) with the current prelayer while generate is set.
	/// Codes 2 (area done or child popped) and 3 (child pushed) go on at once; 1 and 4 wait for the next frame.
	/// </summary>
	public class TerrainDriver : MonoBehaviour
	{
		public terraincomposer_save composer;
		public bool objectsOnly;
		public int beginCode;

		public void Generate()
		{
			Fit();
			Begin(composer.generate_begin());
		}

		public void GenerateHeightmap()
		{
			composer.prelayer_stack.Clear();
			Begin(composer.GenerateHeightmapBegin());
		}

		/// <summary>
		/// Each run starts with every terrain's area fitted to the terrain (the run moves it into world
		/// space) and the prelayer stack at the root.
		/// </summary>
		public void Fit()
		{
			composer.prelayer_stack.Clear();
			foreach (terrain_class t in composer.terrains)
			{
				if (t.terrain && t.terrain.terrainData) t.prearea.area = new Rect(0f, 0f, t.terrain.terrainData.size.x, t.terrain.terrainData.size.z);
			}
		}

		private void Begin(int code)
		{
			beginCode = code;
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
