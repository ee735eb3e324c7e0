using UnityEngine;

// Token: 0x02000148 RID: 328
public class loseWater : MonoBehaviour
{
	// Token: 0x06000AF3 RID: 2803 RVA: 0x000BA07A File Offset: 0x000B827A
	private void OnTriggerEnter(Collider other)
	{
		// losed makes the failure fire only once, however many colliders enter the trigger.
		if (!this.losed)
		{
			this.mission.missionFAILED();
			this.losed = true;
		}
	}

	// Token: 0x04000FD8 RID: 4056
	public DockerBoat mission;

	// Token: 0x04000FD9 RID: 4057
	public bool losed;
}
