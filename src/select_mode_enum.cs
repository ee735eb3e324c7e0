using System;

///<summary>
///Select mode.
///</summary>
[Serializable]
public enum select_mode_enum
{
	///<summary>
	/// Specify freely the terrain area to associate to the image
	///</summary>
  free,

	///<summary>
	/// Select a terrain area from a uniform terrain array to associate to the image
	///</summary>
  select
}
