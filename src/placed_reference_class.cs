using System;

/// <summary>How many a tree, object or output has placed, kept where the editor shows it.</summary>
[Serializable]
public class placed_reference_class
{
	public int placed;
}
