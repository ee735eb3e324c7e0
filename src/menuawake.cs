/*
 * Sets Config.toMenu on Awake, so Menu46's SelectUi consults LoadAndDisplayInt.
 */
using UnityEngine;

public class menuawake : MonoBehaviour
{
	void Awake(){
		Config.toMenu = true;
	}
}
