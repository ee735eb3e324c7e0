using UnityEngine;

/// <summary>The herding mission: counts the animals brought out and the ones touched.</summary>
public class BirdExt : MonoBehaviour
{
	public int nbOut;
	public int nbTouched;

	public void OneMore()
	{
		nbOut++;
	}

	public void TouchObject()
	{
		nbTouched++;
	}
}
