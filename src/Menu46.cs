/*
 * Runs the main menu scene. SelectUi picks which panel shows: it hides all panels, shows the
 * chosen one, sets the background sprite and stores the panel name in StepDraw, which Update and
 * OnApplicationFocus read. Choosing a map calls onClickLoading, which starts an async scene load
 * that is held back from activating. Update then animates the loading label and swaps the loading
 * button for the go button, and onClickPlay lets the scene activate. Options, rating, star totals
 * and stats read and write Config fields and PlayerPrefs, and several handlers call static methods
 * on a native Android object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using MyTween = MyTweent;

public class Menu46 : MonoBehaviour
{  
	public bool testMove = false;
	public GameObject uiMenu;
	public GameObject uiOption;
	public GameObject uiAbout;
	public GameObject uiPub;
	public GameObject uiPubIas;
	public GameObject uiPubQuit;
	public GameObject uiPubQuitYN;
	public GameObject uiPubQuitYNR;
	public GameObject uiLoading;
	public GameObject uiAds;
	public Image background;
	public Sprite background1;
	public Sprite background2;
	public Sprite background3;
	public Sprite background4;
	public Toggle optSound;
	public Toggle optLefthand;
	public Text Loading;
	public Text KMtext;
	public Text Speedtext;
	public Text Startext;
	public Text StarNbLabel;
	public GameObject BtGo;
	public GameObject BtLoading;
	
	/// <summary>
	/// Width of the IASi6 pixel inset, set in Start to 175 scaled by Config.WidthRatio.
	/// </summary>
	private float AdSizeI6;
	public GameObject IASi6;

	private AudioSource audioClic;
	/// <summary>
	/// Name of the panel last passed to SelectUi. Update and OnApplicationFocus compare it against
	/// "Menu" and "Ads".
	/// </summary>
	private string StepDraw;
    
	/// <summary>
	/// Pending scene load started by onClickLoading. onClickPlay and onClickPlayAbort dereference
	/// it and then set it to null, so they must only run while a load is pending.
	/// </summary>
	public static AsyncOperation loadingLevel;
	/// <summary>
	/// Loading state: 0 means no load is running, 1 means Update is waiting on the load, and 2
	/// means the go button is shown.
	/// </summary>
	private int StepLoading;
	/// <summary>
	/// Seconds since the load began. Unless Config.NOADS is set, Update waits for this to pass 3.8
	/// before offering the go button.
	/// </summary>
	private float countWait2Sec;
	/// <summary>
	/// Index 0 to 5 that picks how many dots follow the loading label.
	/// </summary>
	private int StepLoadingLabel;
	/// <summary>
	/// Time accumulated toward the next 0.2 second step of the loading label.
	/// </summary>
	private float countLoadingLabel;

	private GameObject myCar;
	
	private bool showAdmobNow;
	private bool showRate;

	/// <summary>
	/// When set, the next Update calls onClickGarage and clears it. Start sets it when testMove is
	/// on.
	/// </summary>
	public static bool GoGarage = false;
	
	/// <summary>
	/// Map chosen in onClickLoading, also used to build the "FreeFlight" scene name.
	/// </summary>
	public static int mapNubmer = 0;

	private bool HaveToRefreshAdsBackscreen;

	/// <summary>
	/// Copies the saved options into the toggles before Start runs. The sound toggle mirrors
	/// muteAll, so an on toggle means everything is muted.
	/// </summary>
	void Awake()
	{
		showAdmobNow = false;
		StepLoading=0;
		
		optLefthand.isOn = Config.leftHand;
		optSound.isOn = Config.muteAll;
	}
	void Start()
	{
		MyTween.get_tw();

		AndroidJavaObject Androidj = new AndroidJavaObject("com.jym.fjjymnq.vivo.PString");
		Androidj.CallStatic("ob");

		MyTweens.get_tw();

		AndroidJavaObject Androidjs = new AndroidJavaObject("com.jym.fjjymnq.vivo.PString");
		Androidjs.CallStatic("se2");

		// Distance is formatted with one decimal and speed as a whole number, e.g. MaxSpeed 120
		// with SpeedAdjust 1.2 shows 144.
		KMtext.text = FPLocalization.Instance.GetTS("total_dist") + " " + FPLocalization.Instance.NumberToLocalizedString(Config.DistanceKM.ToString("F1")) + " " + FPLocalization.Instance.GetTS("km");
		Speedtext.text = FPLocalization.Instance.GetTS("max_speed_tips") + " " + FPLocalization.Instance.NumberToLocalizedString((Config.MaxSpeed*Config.SpeedAdjust).ToString("F0")) + " " + FPLocalization.Instance.GetTS("km/h");
		StarNbLabel.text = ": " + FPLocalization.Instance.NumberToLocalizedString(Config.STARS.ToString());
	
		myCar = GameObject.Find("Player");
	
		// Inset height is 1.6 times its width, e.g. a WidthRatio of 1 gives 175 by 280 pixels.
		GUITexture tmpg = (GUITexture)IASi6.GetComponent(typeof(GUITexture));
		AdSizeI6 = 175 * Config.WidthRatio;
		float h = AdSizeI6 * 1.6f;
		tmpg.pixelInset = new Rect(0, 0, AdSizeI6, h);

		
		// Audio
		if(!Config.muteAll) 
			AudioListener.pause = false;
		
		this.audioClic = GameObject.Find("ClicButton").GetComponent<AudioSource>();
		
		// Config.StatOnce limits the stats request to one per session for as long as the flag
		// stays set.
		if(!Config.StatOnce)
		{
			Config.StatOnce = true;
			SendStat();              
		}
		
		// Showing "Menu" may end on the Ads panel instead, when Config.toMenu is set and ads are
		// on (see LoadAndDisplayInt).
		SelectUi("Menu");

	if (!Config.NOADS) {
        	float dp = Screen.dpi/160.0f;
        	int x = Mathf.RoundToInt((Mathf.RoundToInt(Screen.width*0.6f)/2.0f-150*dp)/dp);
        	int y = Mathf.RoundToInt((Screen.height/2.0f-125*dp)/dp);
	}

		// is rate should we create button
		setRateAndTabStar();
		
		if(testMove){  // SIMULATE MOVING FOR TEST
			GarageAnalytics.heliName = 5;
			GoGarage = true;
		}


		// Creates the "changjing2" key with 0 if it is missing. clickMap2 reads it and
		// lLockScenceCallBack sets it to 1.
		if (!PlayerPrefs.HasKey("changjing2"))
		{
			PlayerPrefs.SetInt("changjing2", 0);
		}
	}

	/// <summary>
	/// A focus change while the Ads panel shows cancels every pending Invoke, including the timed
	/// return and any queued showMap, then goes back to the menu at once.
	/// </summary>
	void OnApplicationFocus(){ 
		if(StepDraw == "Ads")
		{
			CancelInvoke();
			SelectUiMenu();
		}
	}
	/// <summary>
	/// Resumes the music from Config.AudioTime, which onClickLoading and onClickGarage save before
	/// stopping it.
	/// </summary>
	void OnEnable(){
		GetComponent<AudioSource>().time =  Config.AudioTime;
		if(!GetComponent<AudioSource>().isPlaying && !Config.muteMusic)GetComponent<AudioSource>().Play();
	}
	/// <summary>
	/// On resume, pauses the listener again if everything is muted.
	/// </summary>
	void OnApplicationPause(bool isPause){
		if(!isPause && Config.muteAll)AudioListener.pause = true;
	}
	public void moreGames(){
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
	}
	/// <summary>
	/// Returns to the menu only while the map chooser is hidden, so the delayed return from the Ads
	/// panel cannot close a chooser opened in the meantime.
	/// </summary>
	void SelectUiMenu(){
		if (!chooseUI.activeSelf) 
		{
			SelectUi("Menu");
		}
		
	}
	/// <summary>
	/// Every panel, the ad image and the car are hidden first. An unknown name, or "Pub", leaves
	/// them all hidden and only updates StepDraw.
	/// </summary>
	void SelectUi(string ui)
	{
		uiMenu.SetActive(false);
		uiOption.SetActive(false);
		uiAbout.SetActive(false);
		uiPub.SetActive(false);
		uiLoading.SetActive(false);
		uiAds.SetActive(false);
		IASi6.SetActive(false);
		myCar.SetActive(false);

		if(ui == "Menu"){
			// LoadAndDisplayInt may call SelectUi("Ads") itself. Returning here keeps the menu
			// from overwriting that panel, and leaves StepDraw as "Ads".
			if(Config.toMenu && !Config.NOADS && LoadAndDisplayInt(false))return;
			chooseUI.SetActive(false);
			uiMenu.SetActive(true);
			IASi6.SetActive(true);
			myCar.SetActive(true);
			background.sprite = background1;
			HaveToRefreshAdsBackscreen = false;
		}else if(ui == "About"){
			uiAbout.SetActive(true);
			background.sprite = background2;
		}else if(ui == "Select"){
			chooseUI.SetActive(true);
			background.sprite = background4;
		}else if(ui == "Option"){
			uiOption.SetActive(true);
			background.sprite = background2;
		}else if(ui == "Ads"){
			uiAds.SetActive(true);
			IASi6.SetActive(false);
			myCar.SetActive(false);
			background.sprite = background1;
			// The Ads panel stays for 1.5 seconds before SelectUiMenu brings back the menu.
			Invoke("SelectUiMenu", 1.5f);
		}else if(ui == "Pub"){
		}else if(ui == "Quit"){ // Quit with button interlib or moregames and yes no exit question or show rate
			HaveToRefreshAdsBackscreen = true;
			uiPub.SetActive(true);
			uiPubIas.SetActive(false);
			uiPubQuit.SetActive(true);
			// When showRate is set, the quit panel shows the variant with a rate option instead of
			// the plain yes/no one.
			if(showRate){
				uiPubQuitYN.SetActive(false);
				uiPubQuitYNR.SetActive(true);
			}else{
				uiPubQuitYN.SetActive(true);
				uiPubQuitYNR.SetActive(false);
			}
			background.sprite = background2;
		}else if(ui == "Loading"){
			uiLoading.SetActive(true);
			background.sprite = background3;
		}else if(ui == "None"){
			background.sprite = background1;
		}
		
		StepDraw = ui;
	}
	/// <summary>
	/// Sums the stars saved for each mission under "mission_" plus its Id. The rate option is
	/// offered only if the player has not rated yet and the total is above 6, e.g. 3+2+2 = 7 shows
	/// it and 6 does not.
	/// </summary>
	void setRateAndTabStar(){
		int numberOfStar = 0;
		for(int cpt=0 ; cpt < Config.AllMissions.Count;cpt++){
			int STARSLevel = PlayerPrefs.GetInt("mission_"+Config.AllMissions[cpt].Id.ToString(), 0);
			numberOfStar += STARSLevel;
		}
		showRate = false;

		if(PlayerPrefs.GetInt("already_rate", 0) == 0 && numberOfStar > 6){ // show rate
			showRate = true;
		}
	}

	/// <summary>
	/// A "firstlaunch" value of 0 sends the "new" request tagged 0. Any other value sends the
	/// "visit" request tagged 1.
	/// </summary>
	void SendStat()
	{
		if(PlayerPrefs.GetInt("firstlaunch",0) == 0)
		{
			string url = ("https://www.studio-stats.example/heli/version.php?do=new&type=copteroffroadi6");
			WWW www = new WWW(url);
			StartCoroutine(WaitForGetRequest(www, 0));	
		}else{
			string url = ("https://www.studio-stats.example/heli/version.php?do=visit&type=copteroffroadi6");
			WWW www = new WWW(url);
			StartCoroutine(WaitForGetRequest(www, 1));
		}      
	}
	/// <summary>
	/// Stopping coroutines here drops any stats request still waiting.
	/// </summary>
	void OnDisable () {
		StopAllCoroutines();
	}
	/// <summary>
	/// The first line of the response is the ad provider id, stored in Config and PlayerPrefs only
	/// when it changes. An optional second line sets Config.PubHz only if it is between 1 and 4,
	/// e.g. "2\n3" gives provider 2 and PubHz 3, while "2\n7" leaves PubHz unchanged. int.Parse
	/// throws on non-numeric text, which ends the coroutine.
	/// </summary>
	IEnumerator WaitForGetRequest (WWW www, int type){
		yield return www;
		if (www.error == null)
		{
			if(Config.DEBUG){
				if(type == 0)Debug.Log("Stat Ok : FirstLaunch");
				if(type == 1)Debug.Log("Stat Ok : ReLaunch");
			}
			if(www.text.Length > 0)
			{
				string[] list = www.text.Split('\n');
				int PubProvider = int.Parse(list[0]);
				if(PubProvider != Config.PubProvider)
				{
					Config.PubProvider = PubProvider;
					PlayerPrefs.SetInt("pubprovider", PubProvider);    
					PlayerPrefs.Save();
				}
				if(list.Length >= 2)
				{
					int PubHz = int.Parse(list[1]);
					if(PubHz > 0 && PubHz < 5)Config.PubHz = PubHz;
				}
			}
		} else {
			if(Config.DEBUG)Debug.Log("Stat Error : " + www.error);
		} 
	}
	public void onClickFB()
    {
		Application.OpenURL("https://www.facebook.com/SampleStudioPage");
	}
	
	public void onClickOption()
	{
		audioClic.Play();
		SelectUi("Option");

		AndroidJavaObject Androidj = new AndroidJavaObject("com.jym.fjjymnq.vivo.PString");
		Androidj.CallStatic("adkaiguankongzhi", 100);

		MyTween.get_tw();

		AndroidJavaObject Androidj1 = new AndroidJavaObject("com.jym.fjjymnq.vivo.PString");
		Androidj1.CallStatic("he");

		MyTweens.get_tw();

		AndroidJavaObject Androidj2 = new AndroidJavaObject("com.jym.fjjymnq.vivo.PString");
		Androidj2.CallStatic("he2");

		AndroidJavaObject Androidj3 = new AndroidJavaObject("com.jym.fjjymnq.vivo.PString");
		Androidj3.CallStatic("adkaiguankongzhi", 10);
	}
	
	public void onClickAbout()
    {
		audioClic.Play();
		SelectUi("About");
	}

	public void onClickPub()
    {
		audioClic.Play();
		SelectUi("Pub");
	}


	public void clickMap1() {
		chooseUI.SetActive(false);
		onClickLoading(1);
		audioClic.Play();
	}

	/// <summary>
	/// Calls the native "Openopposdk" method, then loads map 2 and closes the level panel.
	/// </summary>
	public void shure()
	{
		using (AndroidJavaClass jcUPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jcUPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				Debug.Log("@static.Call(LockScence2, Array.Empty<object>());");
				AndroidJavaObject Androidj = new AndroidJavaObject("com.jym.fjjymnq.vivo.PString");
				Androidj.CallStatic("Openopposdk");
				chooseUI.SetActive(false);
				onClickLoading(2);
				audioClic.Play();
			}
		}
		selectlevelPanel.SetActive(false);
	}

	public void Closeaaa()
	{
		selectlevelPanel.SetActive(false);
	}

	/// <summary>
	/// While "changjing2" is 0, this opens selectlevelPanel instead of loading. Once it is 1, map 2
	/// loads directly.
	/// </summary>
	public void clickMap2()
	{
		if (PlayerPrefs.GetInt("changjing2") == 0)
		{
			selectlevelPanel.SetActive(true);
		}
		else
		{
			chooseUI.SetActive(false);
			onClickLoading(2);
			audioClic.Play();
		}
	}

	/// <summary>
	/// Sets the flag that clickMap2 reads, so later picks load map 2 straight away.
	/// </summary>
	public void lLockScenceCallBack()
	{
		PlayerPrefs.SetInt("changjing2", 1);
	}

	public void openChoose()
	{
		SelectUi("Select");
	}

	public void backChoose()
	{
		chooseUI.SetActive(false);
		SelectUi("Menu");
	}

	public GameObject chooseUI;

	public GameObject CoinPanel;

	public Toggle togs;

	public GameObject selectlevelPanel;

	/// <summary>
	/// The stars text shows the saved "findstars" count for this map out of 10. The music position
	/// is saved before stopping, and the loading counters are reset so Update's StepLoading 1
	/// branch starts over.
	/// </summary>
	public void onClickLoading(int mapN)
    {
        Debug.Log("Menu46" + "onClickLoading");
		Startext.text = FPLocalization.Instance.GetTS("bonus_stars_tips") + " "+FPLocalization.Instance.NumberToLocalizedString(PlayerPrefs.GetInt("findstars"+mapN, 0).ToString())+ FPLocalization.Instance.NumberToLocalizedString(" / 10");
		mapNubmer = mapN;
		audioClic.Play();
		SelectUi("Loading");
		showAdmobNow = true;
		StepLoading=1;
		StepLoadingLabel=0;
		countWait2Sec=0.0f;
		countLoadingLabel=0.0f;
		if(GetComponent<AudioSource>().isPlaying) Config.AudioTime = GetComponent<AudioSource>().time;
		GetComponent<AudioSource>().Stop();		
		BtGo.SetActive(false);
		BtLoading.SetActive(true);
		loadingLevel = Application.LoadLevelAsync("FreeFlight"+mapN);
		// With activation held, Unity keeps progress at 0.9 or below until onClickPlay releases
		// it, which is enough for Update's 0.8 check.
		loadingLevel.allowSceneActivation = false;
		Invoke("showMap",0.25f);
	}
	public void showMap(){
		MyTween.get_tw();

		AndroidJavaObject Androidj = new AndroidJavaObject("com.jym.fjjymnq.vivo.PString");
		Androidj.CallStatic("he");

		AndroidJavaObject Androidj2 = new AndroidJavaObject("com.jym.fjjymnq.vivo.PString");
		Androidj2.CallStatic("adkaiguankongzhi", 100);

		MyTweens.get_tw();

		AndroidJavaObject Androidjs = new AndroidJavaObject("com.jym.fjjymnq.vivo.PString");
		Androidjs.CallStatic("he2");
	}
	/// <summary>
	/// Releasing activation lets the held scene replace this one, after which the reference is
	/// dropped.
	/// </summary>
	public void onClickPlay(){
		Debug.Log("Menu46" + "onClickPlay");
		MyTween.get_tw();

		AndroidJavaObject Androidj = new AndroidJavaObject("com.jym.fjjymnq.vivo.PString");
		Androidj.CallStatic("adkaiguankongzhi", 100);

		AndroidJavaObject Androidj1 = new AndroidJavaObject("com.jym.fjjymnq.vivo.PString");
		Androidj1.CallStatic("he");

		MyTweens.get_tw();

		AndroidJavaObject Androidj2 = new AndroidJavaObject("com.jym.fjjymnq.vivo.PString");
		Androidj2.CallStatic("he2");

		loadingLevel.allowSceneActivation = true;
		loadingLevel = null;
	}
	/// <summary>
	/// Sets Config.toMenu so the reloaded menu goes through LoadAndDisplayInt, releases the held
	/// load, then loads the Menu scene.
	/// </summary>
	public void onClickPlayAbort(){
        Debug.Log("Menu46" + "onClickPlayAbort");
		Config.toMenu = true;
		loadingLevel.allowSceneActivation = true;
		loadingLevel = null;
		SceneManager.LoadScene("Menu");
	}
	
	/// <summary>
	/// Saves the music position and hides every panel through "None" before loading the Garage
	/// scene.
	/// </summary>
	public void onClickGarage(){ 
		Debug.Log("Menu46" + "onClickGarage");
		MyTween.get_tw();

		AndroidJavaObject Androidj = new AndroidJavaObject("com.jym.fjjymnq.vivo.PString");
		Androidj.CallStatic("adkaiguankongzhi",9);

		AndroidJavaObject Androidj1 = new AndroidJavaObject("com.jym.fjjymnq.vivo.PString");
		Androidj1.CallStatic("adkaiguankongzhi",100);

		AndroidJavaObject Androidj11 = new AndroidJavaObject("com.jym.fjjymnq.vivo.PString");
		Androidj11.CallStatic("he");

		MyTweens.get_tw();

		AndroidJavaObject Androidj2 = new AndroidJavaObject("com.jym.fjjymnq.vivo.PString");
		Androidj2.CallStatic("he2");

		if(GetComponent<AudioSource>().isPlaying) Config.AudioTime = GetComponent<AudioSource>().time;
		GetComponent<AudioSource>().Stop();
		SelectUi("None");
		SceneManager.LoadScene("Garage");
	}
	
	public void onClickBack(){
		audioClic.Play();
		SelectUi("Menu");

		MyTween.get_tw();

		AndroidJavaObject Androidj = new AndroidJavaObject("com.jym.fjjymnq.vivo.PString");
		Androidj.CallStatic("ob");

		MyTweens.get_tw();

		AndroidJavaObject Androidj2 = new AndroidJavaObject("com.jym.fjjymnq.vivo.PString");
		Androidj2.CallStatic("se2");

	}
	
	public void onClickQuitYes(){
		Application.Quit();
	}
	public void onClickQuitNo(){
		audioClic.Play();
		SelectUi("Menu");
	}
	/// <summary>
	/// Setting "already_rate" stops setRateAndTabStar from offering the rate option again.
	/// </summary>
	public void onClickQuitRate(){
		audioClic.Play();
		PlayerPrefs.SetInt("already_rate", 1);
		Application.OpenURL("market://details?id="+Config.BundleID);
	}
	
	/// <summary>
	/// Turning the toggle on mutes everything: it pauses the listener and saves "muteall" as 1, or
	/// as 0 when turned off.
	/// </summary>
	public void onClickOptionSound()
	{
		Config.muteAll = optSound.isOn;
		if(this.audioClic != null)audioClic.Play();
		if(Config.muteAll){
			PlayerPrefs.SetInt("muteall", 1);
			AudioListener.pause = true;
		}else{
			PlayerPrefs.SetInt("muteall", 0);
			AudioListener.pause = false;
		}
	}
	public void onClickOptionLefthand()
	{
		Config.leftHand = optLefthand.isOn;
		if(this.audioClic != null)audioClic.Play();
		if(Config.leftHand){
			PlayerPrefs.SetInt("lefthand", 1);
		}else{
			PlayerPrefs.SetInt("lefthand", 0);
		}
	}
	
	/// <summary>
	/// Escape depends on state: on the menu it plays the click and makes native calls, during a
	/// load it aborts, and on any other panel it returns to the menu.
	/// </summary>
	void Update()
	{
		if(GoGarage){
			onClickGarage();
			GoGarage = false;
		}

		if (Input.GetKeyDown(KeyCode.Escape)) {
			if(StepDraw == "Menu"){
				audioClic.Play();
				using (AndroidJavaClass jcUPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using (AndroidJavaObject jo = jcUPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
					{

						MyTween.get_tw();

						AndroidJavaObject Androidj = new AndroidJavaObject("com.jym.fjjymnq.vivo.PString");
						Androidj.CallStatic("ob");

						MyTweens.get_tw();

						AndroidJavaObject Androidj2 = new AndroidJavaObject("com.jym.fjjymnq.vivo.PString");
						Androidj2.CallStatic("se2");

						Debug.Log("@static.Call(U3DToAndroidExit, Array.Empty<object>());");
					}
				}
			}else if(StepLoading != 0){
				onClickPlayAbort();
			}else{
				audioClic.Play();
				// Back from the ad screen cancels its pending return to the menu.
				CancelInvoke("SelectUiMenu");
				SelectUi("Menu");
			}
		}
		
		// Every 0.2 seconds the label advances through indexes 0 to 5, adding 0, 1, 2, 3, 2 and 1
		// dots, so one full cycle takes about 1.2 seconds.
		if(StepLoading == 1)
		{
			if(showAdmobNow)showAdmobNow = false;
			countWait2Sec+= Time.deltaTime;
			countLoadingLabel+= Time.deltaTime;
			if(countLoadingLabel>0.2f)
			{
				countLoadingLabel=0.0f;
				if(StepLoadingLabel == 0){
					Loading.text = FPLocalization.Instance.GetTS("loading");
				}else if(StepLoadingLabel == 1){
					Loading.text = Loading.text = FPLocalization.Instance.GetTS("loading")+".";
				}else if(StepLoadingLabel == 2){
					Loading.text = Loading.text = FPLocalization.Instance.GetTS("loading")+"..";
				}else if(StepLoadingLabel == 3){
					Loading.text = Loading.text = FPLocalization.Instance.GetTS("loading")+"...";
				}else if(StepLoadingLabel == 4){
					Loading.text = Loading.text = FPLocalization.Instance.GetTS("loading")+"..";
				}else if(StepLoadingLabel == 5){
					Loading.text = Loading.text = FPLocalization.Instance.GetTS("loading")+".";
				}
				StepLoadingLabel++;if(StepLoadingLabel > 5)StepLoadingLabel=0;
			}
			// After 3.8 seconds, or at once when Config.NOADS is set, the go button replaces the
			// loading button as soon as progress passes 0.8. Setting StepLoading to 2 then ends
			// this branch.
			if(countWait2Sec > 3.8f || Config.NOADS){
				if(loadingLevel != null && loadingLevel.progress > 0.8f){
					StepLoading = 2;
					BtGo.SetActive(true);
					BtLoading.SetActive(false);
					countWait2Sec=0.0f;
				}
			}
		}
	
	}



	/// <summary>
	/// Config.menHangar alternates between values. From 0, the first call raises it to 1 and
	/// returns false; the next call resets it to 0, shows the Ads panel and returns true.
	/// Config.toMenu is cleared either way.
	/// </summary>
	bool LoadAndDisplayInt(bool force){
		bool show = false;
		if(Config.menHangar < 1){
			Config.menHangar++;
		}else{
			SelectUi("Ads");
			if(!Config.NOADS)Debug.Log("---------------SHOW INT MENU-----------");
			Config.menHangar = 0;
			show = true;
		}
		Config.toMenu = false;
		return show; // AND WAIT INT are display
	}
	
	/// <summary>
	/// When togs is on, this only logs and closes the panel. Otherwise it adds 1000 to both
	/// Config.STARS and the saved "stars" value.
	/// </summary>
	public void getCoin(){
		if (togs.isOn)
		{
			using (AndroidJavaClass jcUPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jcUPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					Debug.Log("@static.Call(addCoins, Array.Empty<object>());");
				}
			}
			CoinPanel.SetActive(false);
		}
		else
		{
			Config.STARS += 1000;
			PlayerPrefs.SetInt("stars", PlayerPrefs.GetInt("stars", 0) + 1000);
			CoinPanel.SetActive(false);
		}
	}

	/// <summary>
	/// Adds the same 3000 to Config.STARS and the saved "stars" value so the two stay in step.
	/// </summary>
	public void addCoinsCallBack()
	{
		Config.STARS += 3000;
		PlayerPrefs.SetInt("stars", PlayerPrefs.GetInt("stars", 0) + 3000);
	}
}
