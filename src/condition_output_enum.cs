/// <summary>
/// Stored by ordinal, so add new operations at the end. add is the zero default.
/// </summary>
[System.Serializable]
public enum condition_output_enum
{
	///<summary>
	///Addition.
	///</summary>
	add,
	///<summary>
	///Subtraction.
	///</summary>
	subtract,
	///<summary>
	///Change.
	///</summary>
	change,
	///<summary>
	///Multiplication.
	///</summary>
	multiply,
	///<summary>
	///Division.
	///</summary>
	divide,
	///<summary>
	///Difference.
	///</summary>
	difference,
	///<summary>
	///Average.
	///</summary>
	average,
	///<summary>
	///Maximum.
	///</summary>
	max,
	///<summary>
	///Minimum.
	///</summary>
	min
}
