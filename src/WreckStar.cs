/*
 * A pickup: the first layer-8 collider that touches it hides it and adds a star through WreckMain.
 */
using UnityEngine;

public class WreckStar : MonoBehaviour {
	private  WreckMain myWaterLand;
	// Use this for initialization
	void Start () {
		myWaterLand =(WreckMain) transform.parent.GetComponent(typeof(WreckMain));
	}
	
	void OnTriggerEnter(Collider check){
		if(check.gameObject.layer==8){
			gameObject.SetActive(false);
			myWaterLand.getStar();
		}
	}

}
