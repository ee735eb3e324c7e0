/// <summary>
/// Two serializable values: Group is zero and Single is one.
/// </summary>
[System.Serializable]
public enum mix_mode_enum {
	Group,
	Single
}
