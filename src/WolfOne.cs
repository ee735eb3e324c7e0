/*
 * Moves one animal along a chain of WolfCheck waypoints that begins at firstCheck. stepAnim holds
 * the state: 0 is idle, 1 is an attack that lasts 0.7 seconds, and 2 is moving. FixedUpdate acts
 * only while Config.Step is 1 and the animal is not out. GoNextCheck starts a move. When the
 * animal reaches the last waypoint, or touches something on layer 8, it is out and calls
 * BirdExt.OneMore.
 */
using UnityEngine;

public class WolfOne : MonoBehaviour {

	public float MAXSPEED=0.1f;	
	public float MAXTURN=0.5f;


	private Animation myAnim;
	public bool isOut;
	public bool isAlmostOut;
	private int stepAnim;
 	private Rigidbody thisRigidbody;
	private Transform thisTransform;
	private Param2Point myParam2Point;
	private WolfCheck currentCheck;
	public WolfCheck firstCheck;
	private Vector3 vGoal;
	private BirdExt myMission;
	private float countTime;
	private int check;
	
	void Awake () {
		myMission =(BirdExt)GameObject.Find("Mission").GetComponent(typeof(BirdExt));
		myAnim= gameObject.GetComponent<Animation>();
		myAnim.Play(SheepOrWolfAnim("idle"));
		stepAnim=0;//idle
		countTime=0;
		thisRigidbody=gameObject.GetComponent<Rigidbody>();
		thisTransform=GetComponent<Transform>();
		myParam2Point=new Param2Point();
		currentCheck=firstCheck;
		// Awake reads firstCheck directly, so firstCheck must already be assigned when the object
		// wakes.
		vGoal=currentCheck.transform.position;
	}
		
	void FixedUpdate () {
		if(Config.Step!=1){return;}
		if(isOut){return;}
		
		if(stepAnim!=0){
			if(stepAnim==1){//Attack
			countTime+=Time.fixedDeltaTime;
			if(countTime>=0.7f){
				stepAnim=0;//idle
				myAnim.CrossFade(SheepOrWolfAnim("idle"));
			}
			}else if(stepAnim==2){//Move
				float dist=moveGo(vGoal);
				if(dist<currentCheck.minDistanceOK){
					if(currentCheck.nextId!=null){
						currentCheck=currentCheck.nextId;
						vGoal=currentCheck.transform.position;
						// When opt1 is 2, each waypoint ends the move and waits for another
						// GoNextCheck; otherwise the animal carries on to the next waypoint
						// without stopping.
						if(Config.currentMISSION.opt1==2.0f){
							stepAnim=0;//idle
							myAnim.CrossFade(SheepOrWolfAnim("idle"));
							isAlmostOut=false;
						}
					}else{
						isOut=true;
						myMission.OneMore();
						stepAnim=0;//idle
						// Making the body kinematic stops physics from pushing the animal once it
						// is out.
						thisRigidbody.isKinematic=true;
						 
					myAnim.CrossFade(SheepOrWolfAnim("idle"));
					}
				}
			}
		}
	}

	public void GoNextCheck(){
		if(stepAnim==2){return;}//move - Already running
		// Repeat calls during a move return early, so check counts only the moves that actually
		// started. It is incremented before SheepOrWolfAnim reads it, which makes the first move
		// check 1.
		check++;
		isAlmostOut=true;
		stepAnim=2;//move
		myAnim.CrossFade(SheepOrWolfAnim("run"));
		// Speed restarts at 0 and is eased back up by the Lerp in moveGo.
		currentSpeedMove=0;
		if(Config.currentMISSION.opt1==2.0f){
			GetComponent<AudioSource>().Play();

		}
	}

	public void Attack(){
		if(stepAnim==1 || stepAnim==2){return;}//Attack- Move
		
		stepAnim=1;//Attack
		countTime=0;
	 
		myAnim.CrossFade(SheepOrWolfAnim("attack"));
		if(Config.currentMISSION.opt1==1.0f){
			GetComponent<AudioSource>().Play();
		}
	}
	
	private float currentSpeedMove;
	private float moveGo(Vector3 goal){
		myParam2Point.calculParam(thisTransform.position,vGoal,thisTransform.eulerAngles.y);
		// Distance and angle are divided by 45 and then clamped. For example, 9 units away gives
		// 0.2, which is capped at a MAXSPEED of 0.11 units per physics step.
		float distantMove=Mathf.Clamp(myParam2Point.distanceXZ/45.0f,-MAXSPEED,MAXSPEED);
		float angleMove=Mathf.Clamp(myParam2Point.angleXZ/45.0f,-MAXTURN,MAXTURN);
			
		// With a 0.02-second step, this closes 12% of the gap to the target speed on each step.
		currentSpeedMove=Mathf.Lerp(currentSpeedMove,distantMove,Time.fixedDeltaTime*6.0f);
		
		thisRigidbody.MovePosition(thisTransform.position+thisTransform.TransformDirection(new Vector3(0.0f,0.0f,currentSpeedMove)) );
		
		Vector3 angle=thisTransform.eulerAngles;
		angle.y+=angleMove;
		thisRigidbody.MoveRotation( Quaternion.Euler(angle) );
		
		
		return myParam2Point.distanceXZ;
	}
	
	
	void Death(){
		isOut=true;
		myMission.OneMore();
		((Animation)GetComponent(typeof(Animation)))[SheepOrWolfAnim("death")].speed=2.0f;
		myAnim.CrossFade(SheepOrWolfAnim("death"));
		

		// Only X and Z rotation are frozen, so the body stays upright after death.
		thisRigidbody.constraints=RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
	}
	
	void OnCollisionEnter(Collision check){
		if(Config.Step!=1){return;}
		if(isOut){return;}
		if(check.gameObject.layer==8){
			myMission.TouchObject();
			Death();
		}
	}

	private string SheepOrWolfAnim(string anim){
		if(anim=="idle"){
			if(Config.currentMISSION.opt1==1.0f){
			return "idleLookAround";

			}else{
				return "idle1";	
			}
		}else if(anim=="run"){
			// This has a side effect: outside opt1 1, the first move sets MAXSPEED to 0.11 and
			// runs, and later moves set it to 0.05 and walk.
			if(Config.currentMISSION.opt1==1.0f){
				return "run";
			}else if(check==1){
				MAXSPEED=0.11f;
				return "run";
			}else{
				MAXSPEED=0.05f;
				return "walk";	
			}
		}else if(anim=="death"){
			if(Config.currentMISSION.opt1==1.0f){
				return "death";
			}else{
				return "death";
			}
		}else if(anim=="attack"){
			if(Config.currentMISSION.opt1==1.0f){
				return "standBite";
			}else{
				return "idle1";
			}
		}else{
		return "";
		}


	}
}
