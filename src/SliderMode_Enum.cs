using UnityEngine;

///<summary>
///Liste property.
///</summary>
[System.Serializable]
public enum SliderMode_Enum
{
	/// <summary>
	/// One is 0, so an unset field reads as single value.
	/// </summary>
	One,

	MinMax
}
