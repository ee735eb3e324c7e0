/// <summary>
/// Two serializable values: Image is zero and Raw is one.
/// </summary>
[System.Serializable]
public enum export_mode_enum {
	Image,
	Raw
}
