/*
 * SphereCast equals Hit, so both are zero and cannot be told apart once stored.
 */
using UnityEngine;

[System.Serializable]
public enum raycast_mode_enum {
	Hit,
	Height,
	SphereCast = Hit
}
