using UnityEngine;

/// <summary>Something the magnet can lift; isInTrash once it has been delivered.</summary>
public class CanMagnet : MonoBehaviour
{
	public bool isInTrash;
}
