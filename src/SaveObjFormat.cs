/// <summary>
/// Serializable, so Unity stores the value as an integer: Triangles is zero and Quads is one.
/// </summary>
[System.Serializable]
public enum SaveObjFormat {
	Triangles,
	Quads
}
