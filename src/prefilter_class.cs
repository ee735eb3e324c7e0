using System;
using System.Collections.Generic;

/// <summary>The filters, by their index in terraincomposer_save.filter, that a layer or tree runs.</summary>
[Serializable]
public class prefilter_class
{
	public List<int> filter_index = new List<int>();
}
