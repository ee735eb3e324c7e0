using UnityEngine;

/// <summary>
/// Puts a spawned car on its spawn point, and removes it once it is farther than hideDistance from
/// the camera, making room in the traffic manager's count.
/// </summary>
public class InstDestroyTraffic : MonoBehaviour
{
	public LigtoFastTraffic trafficManager;
	public Transform playerCamera;
	public bool setByTrafficManager;
	public float hideDistance;
	public Transform SP;

	private void Start()
	{
		transform.position = SP.position;
	}

	private void Update()
	{
		if (Vector3.Distance(transform.position, playerCamera.position) > hideDistance)
		{
			if (setByTrafficManager)
			{
				trafficManager.countCars--;
			}
			Destroy(gameObject);
		}
	}
}
