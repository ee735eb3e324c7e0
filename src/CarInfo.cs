using UnityEngine;

/// <summary>
/// A garage model: its id, colours, stats out of 100, and what unlocks it (stars, a completed map,
/// days since the first launch, or a date).
/// </summary>
public class CarInfo : MonoBehaviour
{
	public string ID;
	public Color defaultColor = Color.white;
	public Material MainTexture;
	public bool canColor;
	public float Acc100;
	public float Speed100;
	public float Hand100;
	public int StarToUnlock;
	public bool CompleteMapUnlock;
	public int mapNubmerUnlock;
	public bool TimeToUnlock;
	public int TimeToUnlockDay;
	public bool DateToUnlock;
}
