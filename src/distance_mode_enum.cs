/// <summary>
/// Two serializable values: Radius is zero and Square is one.
/// </summary>
[System.Serializable]
public enum distance_mode_enum {
	Radius,
	Square
}
