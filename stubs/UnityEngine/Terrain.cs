// Stand-in for the Unity engine (not Unity itself): terrains, meshes and physics against the scene's
// MeshColliders. Heights are kept 0..1 and read in world units; a sphere cast is swept as five rays
// (centre and four points on its rim) and an overlap sphere tests the colliders' bounds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class SplatPrototype { }

	public class DetailPrototype { }

	public class TreePrototype { }

	public struct TreeInstance
	{
		public Vector3 position;
		public float widthScale;
		public float heightScale;
		public float rotation;
		public Color32 color;
		public Color32 lightmapColor;
		public int prototypeIndex;
	}

	public class TerrainData : Object
	{
		private float[,] heights = new float[33, 33];
		private float[,,] alphamaps;
		private readonly Dictionary<int, int[,]> details = new Dictionary<int, int[,]>();
		public Vector3 size = new Vector3(100f, 20f, 100f);
		public int alphamapResolution = 32;
		public int detailResolution = 32;
		public SplatPrototype[] splatPrototypes = new SplatPrototype[0];
		public DetailPrototype[] detailPrototypes = new DetailPrototype[0];
		public TreePrototype[] treePrototypes = new TreePrototype[0];
		public TreeInstance[] treeInstances = new TreeInstance[0];

		public int heightmapResolution
		{
			get { return heights.GetLength(0); }
			// Takes any value as the side of the grid, unlike Unity, which rounds the resolution
			// to a power of two plus one.
			set { heights = new float[value, value]; }
		}

		public float GetHeight(int x, int y)
		{
			int last = heightmapResolution - 1;
			return heights[Mathf.Clamp(y, 0, last), Mathf.Clamp(x, 0, last)] * size.y;
		}

		public float[,] GetHeights(int xBase, int yBase, int width, int height)
		{
			float[,] part = new float[height, width];
			for (int y = 0; y < height; y++) for (int x = 0; x < width; x++) part[y, x] = heights[yBase + y, xBase + x];
			return part;
		}

		public void SetHeights(int xBase, int yBase, float[,] values)
		{
			for (int y = 0; y < values.GetLength(0); y++)
				for (int x = 0; x < values.GetLength(1); x++) heights[yBase + y, xBase + x] = Mathf.Clamp01(values[y, x]);
		}

		/// <summary>Height at (x, y) given as 0..1 of the terrain's size, between the four samples around it.</summary>
		public float GetInterpolatedHeight(float x, float y)
		{
			float fx = Mathf.Clamp01(x) * (heightmapResolution - 1);
			float fy = Mathf.Clamp01(y) * (heightmapResolution - 1);
			int x0 = (int)fx;
			int y0 = (int)fy;
			float tx = fx - x0;
			float ty = fy - y0;
			float bottom = GetHeight(x0, y0) + (GetHeight(x0 + 1, y0) - GetHeight(x0, y0)) * tx;
			float top = GetHeight(x0, y0 + 1) + (GetHeight(x0 + 1, y0 + 1) - GetHeight(x0, y0 + 1)) * tx;
			return bottom + (top - bottom) * ty;
		}

		public Vector3 GetInterpolatedNormal(float x, float y)
		{
			float step = 1f / (heightmapResolution - 1);
			float dx = (GetInterpolatedHeight(x + step, y) - GetInterpolatedHeight(x - step, y)) / (2f * step * size.x);
			float dz = (GetInterpolatedHeight(x, y + step) - GetInterpolatedHeight(x, y - step)) / (2f * step * size.z);
			return new Vector3(-dx, 1f, -dz).normalized;
		}

		public int alphamapLayers { get { return splatPrototypes.Length; } }

		public float[,,] GetAlphamaps(int xBase, int yBase, int width, int height)
		{
			if (alphamaps == null || alphamaps.GetLength(0) != alphamapResolution || alphamaps.GetLength(2) != alphamapLayers)
			{
				alphamaps = new float[alphamapResolution, alphamapResolution, alphamapLayers];
				for (int y = 0; y < alphamapResolution; y++) for (int x = 0; x < alphamapResolution; x++) if (alphamapLayers > 0) alphamaps[y, x, 0] = 1f;
			}
			float[,,] part = new float[height, width, alphamapLayers];
			for (int y = 0; y < height; y++) for (int x = 0; x < width; x++) for (int l = 0; l < alphamapLayers; l++) part[y, x, l] = alphamaps[yBase + y, xBase + x, l];
			return part;
		}

		public void SetAlphamaps(int xBase, int yBase, float[,,] map)
		{
			GetAlphamaps(0, 0, 0, 0);
			for (int y = 0; y < map.GetLength(0); y++)
				for (int x = 0; x < map.GetLength(1); x++)
					for (int l = 0; l < map.GetLength(2); l++) alphamaps[yBase + y, xBase + x, l] = map[y, x, l];
		}

		public int[,] GetDetailLayer(int xBase, int yBase, int width, int height, int layer)
		{
			int[,] part = new int[height, width];
			if (details.TryGetValue(layer, out int[,] d))
				for (int y = 0; y < height; y++) for (int x = 0; x < width; x++) part[y, x] = d[yBase + y, xBase + x];
			return part;
		}

		public void SetDetailLayer(int xBase, int yBase, int layer, int[,] map)
		{
			if (!details.ContainsKey(layer)) details[layer] = new int[detailResolution, detailResolution];
			for (int y = 0; y < map.GetLength(0); y++) for (int x = 0; x < map.GetLength(1); x++) details[layer][yBase + y, xBase + x] = map[y, x];
		}
	}

	public class Terrain : Behaviour
	{
		public TerrainData terrainData;
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 extents;

		public Vector3 size { get { return extents * 2f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
	}

	public class Mesh : Object
	{
		private Vector3[] points = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];

		public Vector3[] vertices { get { return (Vector3[])points.Clone(); } set { points = (Vector3[])value.Clone(); } }

		public Bounds bounds
		{
			get
			{
				if (points.Length == 0) return new Bounds();
				Vector3 min = new Vector3(points.Min(p => p.x), points.Min(p => p.y), points.Min(p => p.z));
				Vector3 max = new Vector3(points.Max(p => p.x), points.Max(p => p.y), points.Max(p => p.z));
				return new Bounds { center = (min + max) / 2f, extents = (max - min) / 2f };
			}
		}
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;

		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;

		private static IEnumerable<MeshCollider> Colliders(int layerMask)
		{
			return Engine.Objects.Where(o => o.activeInHierarchy && ((1 << o.layer) & layerMask) != 0)
				.Select(o => o.GetComponent<MeshCollider>()).Where(c => c != null && c.sharedMesh != null);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers);
		}

		/// <summary>The nearest triangle of a MeshCollider on the mask's layers along the ray.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			Vector3 d = direction.normalized;
			foreach (MeshCollider c in Colliders(layerMask))
			{
				Vector3[] v = c.sharedMesh.vertices.Select(p => c.transform.TransformPoint(p)).ToArray();
				int[] t = c.sharedMesh.triangles;
				for (int i = 0; i + 2 < t.Length; i += 3)
				{
					Vector3 e1 = v[t[i + 1]] - v[t[i]];
					Vector3 e2 = v[t[i + 2]] - v[t[i]];
					Vector3 p = Vector3.Cross(d, e2);
					float det = Vector3.Dot(e1, p);
					// Either face of a triangle can be hit, and the normal is then turned to face
					// back along the ray. This is unlike Unity, whose raycasts by default miss the
					// back faces of mesh colliders.
					if (Math.Abs(det) < 1e-8f) continue;
					Vector3 s = origin - v[t[i]];
					float u = Vector3.Dot(s, p) / det;
					Vector3 q = Vector3.Cross(s, e1);
					float w = Vector3.Dot(d, q) / det;
					float dist = Vector3.Dot(e2, q) / det;
					if (u < 0f || w < 0f || u + w > 1f || dist < 0f || dist > maxDistance || dist >= hitInfo.distance) continue;
					Vector3 n = Vector3.Cross(e1, e2).normalized;
					hitInfo = new RaycastHit { point = origin + d * dist, normal = Vector3.Dot(n, d) > 0f ? -n : n, distance = dist, collider = c };
				}
			}
			return hitInfo.collider != null;
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			return SphereCast(origin, radius, direction, out hitInfo, maxDistance, DefaultRaycastLayers);
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			Vector3 side = Vector3.Cross(direction, Math.Abs(direction.normalized.y) < 0.9f ? Vector3.up : Vector3.right).normalized * radius;
			Vector3 other = Vector3.Cross(direction.normalized, side);
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (Vector3 offset in new[] { Vector3.zero, side, -side, other, -other })
				if (Raycast(origin + offset, direction, out RaycastHit h, maxDistance, layerMask) && h.distance < hitInfo.distance) hitInfo = h;
			return hitInfo.collider != null;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders(DefaultRaycastLayers).Where(c =>
			{
				Bounds b = c.sharedMesh.bounds;
				Vector3 min = c.transform.TransformPoint(b.min);
				Vector3 max = c.transform.TransformPoint(b.max);
				Vector3 near = new Vector3(Mathf.Clamp(position.x, Mathf.Min(min.x, max.x), Mathf.Max(min.x, max.x)),
					Mathf.Clamp(position.y, Mathf.Min(min.y, max.y), Mathf.Max(min.y, max.y)), Mathf.Clamp(position.z, Mathf.Min(min.z, max.z), Mathf.Max(min.z, max.z)));
				return Vector3.Distance(near, position) <= radius;
			}).ToArray<Collider>();
		}
	}
}
