using UnityEngine;

/// <summary>The player's link to the running magnet mission, which its magnet reports to.</summary>
public class PlayerMoveCopter2 : MonoBehaviour
{
	public WreckMain myWreckMain;
}
