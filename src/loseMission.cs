/*
 * Holds a DemolitionHeli reference and checks colliders entering its trigger for the obs tag.
 */
using UnityEngine;

public class loseMission : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "obs")
		{
		}
	}

	public DemolitionHeli mission;
}
