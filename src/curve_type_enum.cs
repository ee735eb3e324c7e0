/// <summary>
/// Three serializable values: Normal is zero, Random is one and Perlin is two.
/// </summary>
[System.Serializable]
public enum curve_type_enum {
	Normal,
	Random,
	Perlin
}
