using System;

///<summary>
///Map type.
///</summary>
[Serializable]
public enum map_type_enum
{
	/// <summary>
	/// Aerial is 0, so it is the default map type.
	/// </summary>
	Aerial,
	AerialWithLabels,
  Road
}
