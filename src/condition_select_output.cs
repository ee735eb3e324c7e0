using UnityEngine;


///<summary>
///Output mode
///</summary>
[System.Serializable]
public enum condition_select_output {
	///<summary>
	/// 0 - 1
	///</summary>
	normal,
	///<summary>
	/// min - max
	///</summary>
	stretch
}
