/// <summary>
/// Two serializable values: SinglePlacement is zero and LinePlacement is one.
/// </summary>
[System.Serializable]
public enum object_mode_enum {
	SinglePlacement,
	LinePlacement
}
