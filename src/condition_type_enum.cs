/// <summary>
/// Twelve serializable values, from Height at zero to RayCast at eleven; stored data depends on
/// this order.
/// </summary>
[System.Serializable]
public enum condition_type_enum {
		Height,
		Steepness,
		Direction,
		Image,
		Random,
		RandomRange,
		Always,
		Current,
		MaxCount,
		RawHeightmap,
		Splatmap,
		RayCast
	}
