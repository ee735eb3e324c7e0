using UnityEngine;

/// <summary>
/// The main camera: follows the player from behind, or leaves it (DecrocheAndGo) to frame a point
/// while drifting sideways, until StopDecroche sends it back.
/// </summary>
public class CameraMove : MonoBehaviour
{
	public Transform target;
	public Vector3 offset = new Vector3(0f, 3f, -8f);
	public float driftSpeed = 1f;
	public bool decroche;

	private Vector3 lookPoint;
	private Vector3 drift;

	public void DecrocheAndGo(Vector3 from, Vector3 look, Vector3 right)
	{
		decroche = true;
		transform.position = from;
		lookPoint = look;
		drift = right;
		transform.LookAt(lookPoint);
	}

	public void StopDecroche(bool follow)
	{
		decroche = !follow;
	}

	private void LateUpdate()
	{
		if (decroche)
		{
			transform.position += drift * driftSpeed * Time.deltaTime;
			transform.LookAt(lookPoint);
		}
		else if (target != null)
		{
			transform.position = target.position + target.rotation * offset;
			transform.LookAt(target.position);
		}
	}
}
