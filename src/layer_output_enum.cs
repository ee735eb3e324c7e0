///<summary>
///Liste property.
///</summary>
[System.Serializable]
public enum layer_output_enum
{
	heightmap,

	color,

	splat,

	tree,

	grass,

	/// <summary>
	/// The @ prefix is needed because object is a C# keyword; the member's name is still object.
	/// </summary>
	@object,

	height = heightmap
}
