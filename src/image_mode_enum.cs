using System;

///<summary>
///Image mode.
///</summary>
[Serializable]
public enum image_mode_enum
{
	///<summary>
	/// Associate the terrain size and resolution to the image
	///</summary>
  Terrain,

	///<summary>
	/// Associate the uniform area size and number of terrains to the image
	///</summary>
  MultiTerrain,

	///<summary>
	/// Specify the terrain area to associate to the image
	///</summary>
  Area
}
