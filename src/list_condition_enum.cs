/// <summary>
/// Two serializable values: Terrain is zero and Random is one.
/// </summary>
[System.Serializable]
public enum list_condition_enum {
	Terrain,
	Random
}
