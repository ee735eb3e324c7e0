/*
 * Runs a magnet delivery mission, with a wreck or tank variant chosen by tankDeliver. Start saves
 * the helicopter's normal top speed, resets the scores and starts a camera intro that Update ends.
 * Slow zones cap the speed and AttachCar changes the objective on the first grab. When every
 * CanMagnet under AllMagnet has been delivered, missionPREOK sends the player to the landing pad;
 * MissionOK turns star pickups into a star rating.
 */
using UnityEngine;

public class WreckMain : MonoBehaviour {
	
	private Write myWrite;
	private bool isFinnished;
	public AudioSource audioOk;
	//AllMagnet
	private CanMagnet[] allChildren;
 	public Aimant myAimant;
	public GameObject myBeacon;
	public Transform beaconPos2;
	public GameObject SlowModeGrab;
	
	//INTRO
	private CameraMove myCameraMove;
	public Transform CameraFirstPos;
	public bool StepIntro=true;

	private ManageGUI myGui;
	
	public bool SlowMode;
	private float initSpeedHeli;
	private HelicopterController myHeli;
	private float count;
	
	//Clignote
	private Clignote myWarn;

	
	private bool onceGrab=true;
	
	public Transform ForcePosHeli;
	public bool tankDeliver;


	void Awake(){
		myGui =(ManageGUI) GameObject.Find("GuiControl").GetComponent(typeof(ManageGUI));
		// The number of CanMagnet children is the number of deliveries needed, and the first one
		// is the target of the intro camera, so at least one must exist.
		allChildren = GameObject.Find("AllMagnet").GetComponentsInChildren<CanMagnet>();
 					
		myWrite =(Write) GameObject.Find("Main Camera").GetComponent(typeof(Write));
		myCameraMove =(CameraMove) GameObject.Find("Main Camera").GetComponent(typeof(CameraMove));
		myHeli = GameObject.Find("Player").GetComponent <HelicopterController>();
 		
		myWarn=(Clignote)GameObject.Find("EndMission").GetComponent(typeof(Clignote));
		isFinnished=false;
 		
		PlayerMoveCopter2 pMove=(PlayerMoveCopter2)GameObject.Find("Player").GetComponent(typeof(PlayerMoveCopter2));
		pMove.myWreckMain=this;
	}
	
	// Use this for initialization
	void Start () {

		// The top speed is read in Start, after every Awake has run, so that ExitSlowMode can
		// restore it.
		initSpeedHeli=myHeli.FORWARD_MAXSPEED;
		Config.winScore="0";
		Config.currentScore=0.0f;
		Config.currentScore2=0.0f;
		
		if(!tankDeliver){
			myWrite.ecrireTopLeft(FPLocalization.Instance.GetTS("msg_go_wreck"),0,true);
			myWrite.InstructionMsg(FPLocalization.Instance.ArrayStrings["level_help_message_magnet_wreck"][0],0,0.5f);
		}else{
			myWrite.ecrireTopLeft(FPLocalization.Instance.GetTS("msg_go_tank"),0,true);
			myWrite.InstructionMsg(FPLocalization.Instance.ArrayStrings["level_help_message_magnet_tank"][0],0,0.5f);		
		}
		StartCameraIntro();
 	}
 	
 	private void StartCameraIntro(){
		
		myCameraMove.DecrocheAndGo(CameraFirstPos.position,allChildren[0].transform.position+Vector3.up*2.0f,CameraFirstPos.right);
		myGui.AllControls.SetActive(false);
		myBeacon.SetActive(false);

		
	}

	void Update(){
		if(Config.Step==5){//loose
			// State 5 is put back to 1 on every frame while this mission runs.
			Config.Step=1;
		}
	
		if(StepIntro){
			count+=Time.deltaTime;
			// Taps are ignored for the first 2 seconds, and the intro ends on its own after 12.
			if(count>2.0f){	
				if(Input.GetMouseButtonDown(0) || count>12.0f){
					StepIntro=false;
					myWrite.InstructionEnd();
					myCameraMove.StopDecroche(true);
					myGui.AllControls.SetActive(true);
					myBeacon.SetActive(true);
				}
			}
		}
 	}
	
	public void missionPREOK(){
		// A slow zone's cap is lifted here, since its exit is ignored once finished.
		ExitSlowMode();
		isFinnished=true;
		myWrite.ecrireTopLeft(FPLocalization.Instance.GetTS("msg_land_pad"),2,true);
 		
		myBeacon.SetActive(false);
		myWrite.changeBeacon(GameObject.Find("EndMission").transform);
		myWarn.setWarning(true);
	}
	
	public void MissionOK(){

		// For example, with star3 at 5 and star2 at 3, four pickups give 2 stars. Fewer than star2
		// still gives 1 star.
		if(Config.currentScore>=Config.currentMISSION.star3){
			Config.winNbStar=3;
		}else if(Config.currentScore>=Config.currentMISSION.star2){
			Config.winNbStar=2;
		}else{
			Config.winNbStar=1;
		}
		Config.winScore=Config.currentScore.ToString();
		// The helicopter's end pose is passed on through Config.
		Config.ForcePositionCopter=ForcePosHeli.position;
		Config.ForceRotationCopter=ForcePosHeli.rotation;
 	}
	
	public void getStar(){
		GetComponent<AudioSource>().Play();
		Config.currentScore++;
	}
	
	
	public void SecondBT(){
		myAimant.DettachObj();
	}

	public void EnterSlowMode(int id){
		if(isFinnished){return;}
		// While slow mode is already on, further entries do nothing, so the help message shows
		// once per stay. ID 0 picks message 1 and any other ID picks message 3.
		if(!SlowMode){
			SlowMode=true;
			myHeli.FORWARD_MAXSPEED=15.0f;
			myHeli.ChangeAllMaxspeed();
			if(!tankDeliver){
				if(id==0){
				myWrite.InstructionMsg(FPLocalization.Instance.ArrayStrings["level_help_message_magnet_wreck"][1],6.0f,0.3f);
				}else{
				myWrite.InstructionMsg(FPLocalization.Instance.ArrayStrings["level_help_message_magnet_wreck"][3],6.0f,0.3f);
				}
			}else{
				if(id==0){
					myWrite.InstructionMsg(FPLocalization.Instance.ArrayStrings["level_help_message_magnet_tank"][1],6.0f,0.3f);
				}else{
					myWrite.InstructionMsg(FPLocalization.Instance.ArrayStrings["level_help_message_magnet_tank"][3],6.0f,0.3f);	
				}	
			}
 		}
	}
	
	public void ExitSlowMode(){
		if(isFinnished){return;}
		if(SlowMode ){	
			SlowMode=false;
			myHeli.FORWARD_MAXSPEED=initSpeedHeli;
			myHeli.ChangeAllMaxspeed();
		}
	}
	
	public void AttachCar(){
		// Only the first attach moves the beacon and changes the objective. It also turns off
		// SlowModeGrab and leaves slow mode so the normal top speed returns.
		if(onceGrab){
			if(!tankDeliver){
				myWrite.InstructionMsg(FPLocalization.Instance.ArrayStrings["level_help_message_magnet_wreck"][2],6.0f,0.3f);
				myWrite.ecrireTopLeft(FPLocalization.Instance.GetTS("msg_go_wreck_yard"),0,true);
			}else{
				myWrite.InstructionMsg(FPLocalization.Instance.ArrayStrings["level_help_message_magnet_tank"][2],6.0f,0.3f);
				myWrite.ecrireTopLeft(FPLocalization.Instance.GetTS("msg_go_army_base"),0,true);
			}
			myBeacon.transform.position=beaconPos2.position;
			myWrite.changeBeacon(myBeacon.transform);
			onceGrab=false;
			SlowModeGrab.SetActive(false);
			ExitSlowMode();
		}
	}
	
	public void OneMoreTrash(){
		if(isFinnished){return;}
		myAimant.DettachObj();
		audioOk.Play();
		Config.currentScore2++;
		// For example, with 3 objects the third delivery calls missionPREOK, and after that
		// isFinnished stops any further counting.
		if(Config.currentScore2>=allChildren.Length){
			missionPREOK();
		}
	}
}
