using UnityEngine;

/// <summary>The on-screen flight controls: all of them, and the right pad that the gyro mode hides.</summary>
public class ManageGUI : MonoBehaviour
{
	public GameObject AllControls;
	public GUITexture guiRightPad;
}
