/*
 * Shows the mission-won panel. showWin(true) plays the win sound and, one second later,
 * ShowWinDialog opens the dialog through the parent ManageDialog. It then saves a better star
 * result to PlayerPrefs, fills in the star sprites and score texts, and places the IASi6 texture.
 * Half a second after that, ShowStars enables Update, which grows and spins the three stars for
 * about a second and then disables the component again. showWin(false) hides the dialog and IASi6.
 */
using UnityEngine;

public class WinGui : MonoBehaviour {

	public UnityEngine.UI.Image Star1;
	public UnityEngine.UI.Image Star2;
	public UnityEngine.UI.Image Star3;
	public Sprite StarOn;
	public Sprite StarOff;
	
	public AudioSource audioWin;
	public AudioSource audioStar;
	public UnityEngine.UI.Text myScore;
	public UnityEngine.UI.Text goalScore2;
	public UnityEngine.UI.Text goalScore1;
	public UnityEngine.UI.Text goalScore3;
	private Write myWrite;
	
	public GameObject IASi6;
	private GUITexture i6Ads;
	
	private int StepDraw;
	private float scaleStar;

	private void Awake(){
		myWrite =(Write) GameObject.Find("Main Camera").GetComponent(typeof(Write));
	}

	private void Start () {
		// The component stays disabled so Update runs only during the star animation; ShowStars
		// enables it and Update disables it when done.
		this.enabled=false;
 	}

	public void showWin(bool yes){	
		if(yes){
			audioWin.Play();
			// Invoke runs ShowWinDialog by name after one second, so the win sound starts before
			// the panel appears.
			Invoke("ShowWinDialog", 1.0f);
		}else{
			IASi6.SetActive(false);
 			GetComponentInParent<ManageDialog>().showWin(false);
			ShowInt();
		}
	}
	
	private void ShowWinDialog(){
 			GetComponentInParent<ManageDialog>().showWin(true);
			myWrite.ecrireMission(FPLocalization.Instance.GetTS("mission_complete"),0);
			myWrite.hasFailedExplication=false;
			
			// The best star count is kept under "mission_<Id>", mission 41's under mission 1, and is 0
			// if the mission was never won.
			int sterOn=PlayerPrefs.GetInt("mission_"+(Config.currentMISSION.Id==41?1:Config.currentMISSION.Id).ToString(),0);
			// Only the gain is added to the saved total. For example, 1 star saved and 3 won adds
			// 2 to Config.STARS; an equal or lower result writes nothing.
			if(Config.currentMISSION.Id!=41 && Config.winNbStar>sterOn){
				PlayerPrefs.SetInt("mission_"+Config.currentMISSION.Id.ToString(),Config.winNbStar);
				Config.STARS+=Config.winNbStar-sterOn;
				PlayerPrefs.SetInt("stars",Config.STARS);
				PlayerPrefs.Save();
			}
			if(Config.currentMISSION.Id==41 && Config.winNbStar>sterOn){
				PlayerPrefs.SetInt("mission_"+1,Config.winNbStar);
				Config.STARS+=Config.winNbStar-sterOn;
				PlayerPrefs.SetInt("stars",Config.STARS);
				PlayerPrefs.Save();
			}
			
			// Any count above 2 lights all three stars.
			if(Config.winNbStar==0){
				Star1.sprite=StarOff;
				Star2.sprite=StarOff;
				Star3.sprite=StarOff;
			}else if(Config.winNbStar==1){
				Star1.sprite=StarOn;
				Star2.sprite=StarOff;
				Star3.sprite=StarOff;
			}else if(Config.winNbStar==2){
				Star1.sprite=StarOn;
				Star2.sprite=StarOn;
				Star3.sprite=StarOff;
			}else{
				Star1.sprite=StarOn;
				Star2.sprite=StarOn;
				Star3.sprite=StarOn;
			}
			myScore.text=""+Config.currentMISSION.starmsg+" : "+FPLocalization.Instance.NumberToLocalizedString(Config.winScore)+" "+Config.currentMISSION.starunite;
			
			// Some mission types and opt1 values get a fixed third-goal text; all others build it
			// from starsigne3, star3 and starunite.
			if(Config.currentMISSION.Type==5 && Config.currentMISSION.opt1==0.0f){
				goalScore3.text=": "+ FPLocalization.Instance.GetTS("no_rings_touched");
			}else if(Config.currentMISSION.Type==5 && Config.currentMISSION.opt1==1.0f){
				goalScore3.text=": No Grass touched";
			}else if(Config.currentMISSION.Type==19 && Config.currentMISSION.opt1==1.0f){
				goalScore3.text=": Don't hurt the wolves";
			}else if(Config.currentMISSION.Type==39){
				goalScore3.text=": "+FPLocalization.Instance.GetTS("correct_side_up");
			}else if(Config.currentMISSION.Type==36){
				goalScore3.text=": "+FPLocalization.Instance.GetTS("landing_backwards");
			}else{
				goalScore3.text=": "+Config.currentMISSION.starmsg+" "+Config.currentMISSION.starsigne3+" "+FPLocalization.Instance.NumberToLocalizedString(Config.currentMISSION.star3.ToString())+" "+Config.currentMISSION.starunite;
			}
			
			
			
			goalScore2.text=": "+Config.currentMISSION.starmsg+" "+Config.currentMISSION.starsigne2+" "+FPLocalization.Instance.NumberToLocalizedString(Config.currentMISSION.star2.ToString())+" "+Config.currentMISSION.starunite;
			goalScore1.text=": "+FPLocalization.Instance.GetTS("achive_the_mission");
			
			// The stars start at zero scale so they stay invisible until the ShowStars animation
			// grows them.
			Star1.rectTransform.localScale=Vector3.zero;
			Star2.rectTransform.localScale=Vector3.zero;
			Star3.rectTransform.localScale=Vector3.zero;

			Invoke("ShowStars",0.5f);
						
			i6Ads=(GUITexture)IASi6.GetComponent(typeof(GUITexture));
			// The texture is a square 250 units wide, scaled by WidthRatio and inset 6 scaled
			// units from the left and top. pixelInset is measured from the bottom of the screen,
			// so with WidthRatio 2 it is a 500-pixel square at x 12, y Screen.height-512.
			float hei=250.0f*Config.WidthRatio;
			i6Ads.pixelInset=new Rect(6.0f*Config.WidthRatio,Screen.height-hei-Config.WidthRatio*6.0f,hei,hei);
			IASi6.SetActive(true);


	}

	void ShowStars(){
		audioStar.Play();
		StepDraw=1;
		this.enabled=true;

	}
	public void Update(){
	if(StepDraw==1){
		// scaleStar rises by deltaTime, so it reaches 1 after about a second. The middle star
		// spins opposite to the others at 360 degrees per second.
		scaleStar+=Time.deltaTime*1.0f;
		if(scaleStar>=1.0f){
			// The last frame can overshoot, so scale and rotation snap to exact values here.
			// scaleStar is reset so that a later animation starts from zero again.
			StepDraw=0;
			scaleStar=0.0f;
			Star1.rectTransform.localScale=Vector3.one;
			Star2.rectTransform.localScale=Vector3.one;
			Star3.rectTransform.localScale=Vector3.one;
			Star1.rectTransform.rotation=Quaternion.identity;
			Star2.rectTransform.rotation=Quaternion.identity;
			Star3.rectTransform.rotation=Quaternion.identity;
			this.enabled=false;
		}else{
			Star1.rectTransform.localScale=new Vector3(scaleStar,scaleStar,1.0f);
			Star2.rectTransform.localScale=new Vector3(scaleStar,scaleStar,1.0f);
			Star3.rectTransform.localScale=new Vector3(scaleStar,scaleStar,1.0f);
			Star1.rectTransform.Rotate(new Vector3(0.0f,0.0f,Time.deltaTime*360.0f));
			Star2.rectTransform.Rotate(new Vector3(0.0f,0.0f,-Time.deltaTime*360.0f));
			Star3.rectTransform.Rotate(new Vector3(0.0f,0.0f,Time.deltaTime*360.0f));
		}
	}
	}

	private void ShowInt(){
		if(!Config.NOADS){

		Config.menHangar=0;
		}
	}

   
}
