using UnityEngine;

/// <summary>The player's helicopter: its speed caps and whether it can be flown.</summary>
public class HelicopterController : MonoBehaviour
{
	public float FORWARD_MAXSPEED = 40f;
	public float BACKWARD_MAXSPEED = 20f;
	public float SIDE_MAXSPEED = 20f;
	public float UP_MAXSPEED = 10f;
	public bool canFly = true;

	/// <summary>The other caps keep their share of the forward one.</summary>
	public void ChangeAllMaxspeed()
	{
		BACKWARD_MAXSPEED = FORWARD_MAXSPEED * 0.5f;
		SIDE_MAXSPEED = FORWARD_MAXSPEED * 0.5f;
		UP_MAXSPEED = FORWARD_MAXSPEED * 0.25f;
	}

	/// <summary>Gives the controls back, as before a respawn or a retry.</summary>
	public void setCan()
	{
		canFly = true;
	}
}
