using System;

/// <summary>One grass type's densities, 0..16 per detail cell.</summary>
[Serializable]
public class detail_class
{
	public int[,] detail;
}
