using UnityEngine;

///<summary>
///Liste property. 
///</summary>
public enum ItemEffect {
	/// <summary>
	/// None is last, so a zero default field means Pulsing.
	/// </summary>
	Pulsing,
	Fade,
	None
}
