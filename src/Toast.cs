using UnityEngine;
using UnityEngine.UI;

/// <summary>A short message at the bottom of the garage, shown for a few seconds.</summary>
public class Toast : MonoBehaviour
{
	public Text message;
	public float duration = 3f;

	private float timeLeft;

	private void Awake()
	{
		Config.myToast = this;
		message.gameObject.SetActive(false);
	}

	public void showToast(string text)
	{
		message.text = text;
		message.gameObject.SetActive(true);
		timeLeft = duration;
	}

	private void Update()
	{
		if (timeLeft <= 0f) return;
		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0f) message.gameObject.SetActive(false);
	}
}
