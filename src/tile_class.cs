using System;

/// <summary>A tile position in a terrain grid, or the grid's size.</summary>
[Serializable]
public class tile_class
{
	public int x;
	public int y;
}
