/// <summary>
/// Two serializable values: Standard is zero and Math is one.
/// </summary>
[System.Serializable]
public enum filter_devices_enum {
	Standard,
	Math
}
