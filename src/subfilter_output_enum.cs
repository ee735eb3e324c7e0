/// <summary>
/// Five serializable values numbered zero to four, with max first and subtract last.
/// </summary>
[System.Serializable]
public enum subfilter_output_enum {
			max,
			min,
			average,
			add,
			subtract
}
