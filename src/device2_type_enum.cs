using System;
using UnityEngine;

///<summary>
///Sinus/Cosinus mode
///</summary>
[Serializable]
public enum device2_type_enum
{
	///<summary>
	///Sinus mode
	///</summary>
	Sin,

	///<summary>
	///Cosinus mode
	///</summary>
	Cos
}
