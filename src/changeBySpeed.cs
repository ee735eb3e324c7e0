using UnityEngine;

/// <summary>
/// Moves the checkers ahead of the camera by its speed, so that faster flight finds spawn points
/// farther out: each checker's distance is its own plus lookAhead seconds at the camera's speed.
/// </summary>
public class changeBySpeed : MonoBehaviour
{
	public Transform playerCamera;
	public Transform[] checkers;
	public float lookAhead = 2f;

	private float[] baseDistance;
	private Vector3 lastPosition;
	private float lastTime;

	private void Start()
	{
		baseDistance = new float[checkers.Length];
		for (int i = 0; i < checkers.Length; i++) baseDistance[i] = checkers[i].localPosition.z;
		lastPosition = playerCamera.position;
		lastTime = Time.time;
	}

	public void checkPosio()
	{
		float elapsed = Time.time - lastTime;
		float speed = elapsed > 0f ? Vector3.Distance(playerCamera.position, lastPosition) / elapsed : 0f;
		for (int i = 0; i < checkers.Length; i++)
		{
			Vector3 p = checkers[i].localPosition;
			checkers[i].localPosition = new Vector3(p.x, p.y, baseDistance[i] + speed * lookAhead);
		}
		lastPosition = playerCamera.position;
		lastTime = Time.time;
	}
}
