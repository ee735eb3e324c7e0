/*
 * Counts deliveries. A layer-11 object tagged Aimant that enters this trigger is marked isInTrash
 * once and reported to the parent WreckMain.
 */
using UnityEngine;

public class WreckEnd : MonoBehaviour {
	
	private WreckMain myMission;
	
	// Use this for initialization
	void Start () {
		myMission =(WreckMain)transform.parent.GetComponent(typeof(WreckMain));
	}
	
	void OnTriggerEnter(Collider check){
		if(check.gameObject.layer==11 && check.gameObject.CompareTag("Aimant")){
			CanMagnet tag=(CanMagnet)check.gameObject.GetComponent(typeof(CanMagnet));
			if(tag!=null && tag.isInTrash==false){
				tag.isInTrash=true;
				myMission.OneMoreTrash();
			}
		}
	}
}
