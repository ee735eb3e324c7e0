using UnityEngine;

/// <summary>The water bomber mission: isVidange while the plane drops its water.</summary>
public class CanadairMain : MonoBehaviour
{
	public bool isVidange;
}
