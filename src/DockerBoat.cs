using UnityEngine;

/// <summary>The boat delivery mission: losing it sets Step 5 (lost) and shows the lost dialog.</summary>
public class DockerBoat : MonoBehaviour
{
	public LostGui lostGui;

	public void missionFAILED()
	{
		Config.Step = 5;
		lostGui.showLost(true);
	}
}
