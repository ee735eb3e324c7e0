using System;

/// <summary>Index of the terrain to the left (x-) in the terrains list, -1 when there is none.</summary>
[Serializable]
public class neighbor_class
{
	public int left = -1;
}
