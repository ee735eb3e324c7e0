/// <summary>
/// Object is declared equal to This, so both names hold the value zero.
/// </summary>
[System.Serializable]
public enum distance_level_enum {
	This,
	Layer,
	LayerLevel,
	Global,
	Object = This
}
