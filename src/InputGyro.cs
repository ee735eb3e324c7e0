using UnityEngine;

/// <summary>Tilt control: the roll is the device tilt less the tilt taken as level.</summary>
public class InputGyro : MonoBehaviour
{
	public float tilt;
	public float levelTilt;

	public float roll { get { return tilt - levelTilt; } }

	/// <summary>The current tilt becomes zero roll.</summary>
	public void ResetRoll()
	{
		levelTilt = tilt;
	}
}
