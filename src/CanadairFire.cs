/*
 * Puts out a fire while a layer-14 collider stays in its trigger and the grandparent's
 * CanadairMain reports isVidange. isLife drains from 1 to 0 over timeToExtinguish seconds, and
 * then emission stops, a sound plays and the ColFire child is disabled.
 */
using UnityEngine;

public class CanadairFire : MonoBehaviour
{
	public ParticleEmitter effect1;

	public ParticleEmitter effect2;

	private CanadairMain myMain;

	public bool isPlayerIn;

	private GameObject colfire;

	public float isLife = 1f;

	private float timeToExtinguish = 2.6f;

	private void Awake()
	{
		// Expects CanadairMain on the grandparent transform and a child named ColFire.
		myMain = (CanadairMain)base.transform.parent.parent.GetComponent(typeof(CanadairMain));
		isPlayerIn = false;
		colfire = base.transform.Find("ColFire").gameObject;
	}

	private void Start()
	{
		isLife = 1f;
	}

	private void Update()
	{
		if (isPlayerIn && isLife > 0f && myMain.isVidange)
		{
			// At 2.6 s per unit, about 2.6 s of contact empties isLife. Leaving the trigger pauses
			// the drain.
			isLife -= Time.deltaTime / timeToExtinguish;
			Extinguish();
		}
	}

	private void Extinguish()
	{
		if (isLife <= 0f)
		{
			effect1.emit = false;
			effect2.emit = false;
			myMain.GetComponent<AudioSource>().Play();
			colfire.SetActive(false);
			isPlayerIn = false;
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == 14 && isLife > 0f)
		{
			isPlayerIn = true;
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.gameObject.layer == 14)
		{
			isPlayerIn = false;
		}
	}
}
