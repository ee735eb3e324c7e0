using UnityEngine;

/// <summary>
/// The player's magnet: it picks up the first CanMagnet it touches, which tells the magnet mission,
/// and drops it on DettachObj.
/// </summary>
public class Aimant : MonoBehaviour
{
	public CanMagnet held;

	private void OnTriggerEnter(Collider other)
	{
		CanMagnet load = other.GetComponent<CanMagnet>();
		if (load == null || held != null || load.isInTrash) return;
		held = load;
		load.transform.parent = transform;
		GetComponentInParent<PlayerMoveCopter2>().myWreckMain.AttachCar();
	}

	public void DettachObj()
	{
		if (held == null) return;
		held.transform.parent = null;
		held = null;
	}
}
