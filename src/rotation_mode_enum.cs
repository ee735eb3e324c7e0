using System;

///<summary>
///Rotation mode.
///</summary>
[Serializable]
public enum rotation_mode_enum
{
	///<summary>
	/// Select the local rotation
	///</summary>
	Local,

	///<summary>
	/// Select the world rotation
	///</summary>
	World
}
