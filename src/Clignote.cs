using UnityEngine;

/// <summary>A warning light that blinks on and off every interval while set.</summary>
public class Clignote : MonoBehaviour
{
	public GameObject warningLight;
	public float interval = 0.5f;
	public bool warning;

	private float count;

	public void setWarning(bool on)
	{
		warning = on;
		count = 0f;
		warningLight.SetActive(on);
	}

	private void Update()
	{
		if (!warning) return;
		count += Time.deltaTime;
		if (count >= interval)
		{
			count -= interval;
			warningLight.SetActive(!warningLight.activeSelf);
		}
	}
}
