/// <summary>
/// Five serializable values numbered zero to four; reordering them changes the stored integers.
/// </summary>
[System.Serializable]
public enum SaveObjResolution {
	Full,
	Half,
	Quarter,
	Eighth,
	Sixteenth
}
