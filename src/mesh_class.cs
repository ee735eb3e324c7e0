/*
 * Two serializable data holders. mesh_class bundles a mesh's game object, transform, filter, mesh
 * and collider with an area rectangle and flags, and its constructor starts it active.
 * mesh_measure_class holds one measurement: a hit flag, height, degree, normal and transform.
 */
using UnityEngine;

[System.Serializable]
public class mesh_class
{
    public Rect area;
    public bool  active;
    public bool  foldout;
    
    public GameObject       gameObject;
    public Transform        transform;
    public MeshFilter       meshFilter;
    public Mesh             mesh;
    public MeshCollider     collider;
    
    [System.NonSerialized]
    public static bool applyToAll = true;
    
	public mesh_class()
	{
	    active = true;
	}
}


[System.Serializable]
public class mesh_measure_class
{
    public bool     hit;
    public float    height;
    public float    degree;
    public Vector3  normal;
    public Transform transform;
    
    public mesh_measure_class()
    {
        
    }
}
