/*
 * A waypoint in a linked chain, holding its arrival radius and the next waypoint.
 */
using UnityEngine;

public class WolfCheck : MonoBehaviour {

	public float minDistanceOK=10.0f;
	public WolfCheck nextId;
}
