using UnityEngine;

// Token: 0x06000148 RID: 328
public class loseMission : MonoBehaviour
{
	// Token: 0x06000AF2 RID: 2802 RVA: 0x00002BB2 File Offset: 0x00000DB2
	private void OnTriggerEnter(Collider other)
	{
		// The tag is checked but no action follows.
		if (other.tag == "obs")
		{
		}
	}

	// Token: 0x04000FD7 RID: 4055
	public DemolitionHeli mission;
}
