using System;

///<summary>
///Resolution mode.
///</summary>
[Serializable]
public enum resolution_mode_enum
{
	///<summary>
	///Select the terrain maximal resolution
	///</summary>
	Automatic,

	///<summary>
	///Select the terrain Heightmap resolution
	///</summary>
	Heightmap,

	///<summary>
	///Select the terrain Splatmap resolution
	///</summary>
	Splatmap,

	///<summary>
	///Select the terrain Trees resolution
	///</summary>
	Tree,

	///<summary>
	///Select the terrain Details resolution
	///</summary>
	Detailmap,

	///<summary>
	///Select the terrain Objects resolution.
	///</summary>
	Object,

	///<summary>
	///Select the height image resolution according to the area size
	///</summary>
	Units,

	///<summary>
	///Select a custom resolution
	///</summary>
	Custom,

	///<summary>
	///Select the terrain Colormap resolution
	///</summary>
	Colormap
}
