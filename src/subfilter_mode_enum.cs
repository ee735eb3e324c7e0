/// <summary>
/// Three serializable values: strength is zero, smooth is one and lerp is two.
/// </summary>
[System.Serializable]
public enum subfilter_mode_enum {
		strength,
		smooth,
		lerp
}
