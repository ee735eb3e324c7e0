using System;

///<summary>
///Image output mode.
///</summary>
[Serializable]
public enum image_output_enum
{
	///<summary>
	/// Sum output
	///</summary>
	add,

	///<summary>
	/// Minus output
	///</summary>
	subtract,

	///<summary>
	/// Change output
	///</summary>
	change,

	///<summary>
	/// Multiply output
	///</summary>
	multiply,

	///<summary>
	/// Divide output
	///</summary>
	divide,

	///<summary>
	/// Difference output
	///</summary>
	difference,

	///<summary>
	/// Average output
	///</summary>
	average,

	///<summary>
	/// Maximum output
	///</summary>
	max,

	///<summary>
	/// Minimum output
	///</summary>
	min,

	///<summary>
	/// Content output
	///</summary>
	content
}
