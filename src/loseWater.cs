/*
 * Fails the linked DockerBoat mission the first time any collider enters this trigger. losed stops
 * repeat calls.
 */
using UnityEngine;

public class loseWater : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		if (!this.losed)
		{
			this.mission.missionFAILED();
			this.losed = true;
		}
	}

	public DockerBoat mission;

	public bool losed;
}
