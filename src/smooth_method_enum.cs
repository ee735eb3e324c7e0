///<summary>
///Liste property.
///</summary>
[System.Serializable]
public enum smooth_method_enum {
	/// <summary>
	/// lerp is 0 here but 2 in subfilter_mode_enum.
	/// </summary>
	lerp,
	smoothstep,
	clamp
}
