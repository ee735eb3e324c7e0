/// <summary>
/// Two serializable values: filter is zero and layer is one.
/// </summary>
[System.Serializable]
public enum change_mode_enum {
		filter,
		layer
}
