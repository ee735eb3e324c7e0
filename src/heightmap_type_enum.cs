/// <summary>
/// Seven serializable values, from Image at zero to RayCast at six, stored as integers.
/// </summary>
[System.Serializable]
public enum heightmap_type_enum {
		Image,
		Random,
		RandomRange,
		Always,
		Current,
  	RawHeightmap,
    RayCast
	}
