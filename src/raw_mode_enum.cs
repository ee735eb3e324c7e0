/*
 * Two serializable values, Windows at zero and Mac at one, stored as integers.
 */
using UnityEngine;

[System.Serializable]
public enum raw_mode_enum
{
	Windows,

	Mac
}
