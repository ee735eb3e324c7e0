using UnityEngine;

/// <summary>The on-screen flight controls: all of them, and the right pad that the gyro mode hides.</summary>
public class ManageGUI : MonoBehaviour
{
	public GameObject AllControls;
	public GUITexture guiRightPad;

	/// <summary>The flight starts in the saved control mode: the gyro mode hides the right pad.</summary>
	private void Start()
	{
		guiRightPad.gameObject.SetActive(Config.PadMode != 2);
	}
}
