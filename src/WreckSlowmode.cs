/*
 * A slow zone: nbCol counts layer-8 colliders inside it. Each entry requests slow mode with this
 * ID, and slow mode ends when the last one leaves.
 */
using UnityEngine;

public class WreckSlowmode : MonoBehaviour {
	public int ID;
	private WreckMain myMission;
	private int nbCol;
	// Use this for initialization
	void Start () {
		myMission =transform.parent.GetComponent<WreckMain>();
		
	}
	
	
	public void OnTriggerEnter(Collider other){
		if(other.gameObject.layer==8){
		nbCol++;
		myMission.EnterSlowMode(ID);
		}
	}
	public void OnTriggerExit(Collider other){
		if(other.gameObject.layer==8){
			nbCol--;
			if(nbCol<=0){
				myMission.ExitSlowMode();
			nbCol=0;
			}
		}
	}
}
