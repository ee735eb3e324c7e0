/*
 * Fakes lightning for a storm. A countdown in Update fires CreateNewLighting, which moves this
 * object ahead of the player, replays flash animations on itself and on mainLight, whitens the
 * skybox tint and may play a thunder clip. Update then restores the grey tint 0.1 s later. Each
 * strike rolls whether the next comes as a quick, silent follow-up or as a full strike several
 * seconds later.
 */
using System;
using UnityEngine;

[Serializable]
public class LightningStrike : MonoBehaviour
{
	public virtual void Start()
	{
		// The first strike comes 2 to 5 s after start. The player is found by name only once, so
		// an object named Player must exist by then.
		this.nextStrikeTimer = UnityEngine.Random.Range(2f, 5f);
		this.playerObj = GameObject.Find("Player");
	}

	public virtual void Update()
	{
		if (this.nextStrikeTimer > 0f)
		{
			this.nextStrikeTimer -= Time.deltaTime;
			if (this.nextStrikeTimer <= 0f)
			{
				this.CreateNewLighting();
			}
		}
		if (this.skyboxLightTimer > 0f)
		{
			this.skyboxLightTimer -= Time.deltaTime;
			if (this.skyboxLightTimer <= 0f)
			{
				// Setting the timer to zero ends this branch, so the grey tint is restored once
				// per flash.
				this.skyboxLightTimer = 0f;
				RenderSettings.skybox.SetColor("_Color", new Color(0.69803923f, 0.69803923f, 0.69803923f));
			}
		}
	}

	public virtual void CreateNewLighting()
	{
		base.transform.rotation = this.playerObj.transform.rotation;
		// The strike sits 18 units up, 100 to 149 units ahead and -20 to 19 units sideways,
		// because the integer Range excludes its maximum.
		base.transform.position = this.playerObj.transform.position + new Vector3(0f, 18f, 0f) + this.playerObj.transform.forward * UnityEngine.Random.Range(100, 150) + this.playerObj.transform.right * UnityEngine.Random.Range(-20, 20);
		this.mainLight.GetComponent<Animation>().Rewind("light_intensity");
		this.mainLight.GetComponent<Animation>().Play("light_intensity");
		base.GetComponent<Animation>().Rewind("lighting");
		base.GetComponent<Animation>().Play("lighting");
		this.skyboxLightTimer = 0.1f;
		RenderSettings.skybox.SetColor("_Color", Color.white);
		if (this.dontPlay == 0)
		{
			// Rolls 4 and 5 match no clip, so the AudioSource replays the clip it already holds.
			int clipRoll = UnityEngine.Random.Range(0, 6);
			if (clipRoll == 0)
			{
				base.GetComponent<AudioSource>().clip = this.storm1;
			}
			else if (clipRoll == 1)
			{
				base.GetComponent<AudioSource>().clip = this.storm2;
			}
			else if (clipRoll == 2)
			{
				base.GetComponent<AudioSource>().clip = this.storm3;
			}
			else if (clipRoll == 3)
			{
				base.GetComponent<AudioSource>().clip = this.storm4;
			}
			base.GetComponent<AudioSource>().Play();
		}
		// On half the rolls a follow-up comes 0.1 to 0.3 s later with no sound, giving a double
		// flash. Otherwise sound is re-armed and the next strike waits 3 to 6 s.
		int echoRoll = UnityEngine.Random.Range(0, 100);
		if (echoRoll < 50)
		{
			this.dontPlay = 1;
			this.nextStrikeTimer = UnityEngine.Random.Range(0.1f, 0.3f);
		}
		else
		{
			this.dontPlay = 0;
			this.nextStrikeTimer = UnityEngine.Random.Range(3f, 6f);
		}
	}

	public virtual void Main()
	{
	}

	private GameObject playerObj;

	public GameObject mainLight;

	public AudioClip storm1;

	public AudioClip storm2;

	public AudioClip storm3;

	public AudioClip storm4;

	private float nextStrikeTimer;

	private float skyboxLightTimer;

	public int dontPlay;
}
