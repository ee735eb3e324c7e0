/*
 * Drives the in-game pause dialog. askForPause switches between running and paused by reading and
 * rewriting Config.Step, and it freezes time, audio and the on-screen controls on the way in and
 * restores them on the way out. On entering pause, InitPauseDiag syncs the control-mode sprites,
 * the quality slider and the mission-dependent buttons to the current Config values. The
 * control-mode and quality handlers write each choice into both Config and PlayerPrefs. The
 * scene-loading handlers reset Time.timeScale first, because pausing leaves it at 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using System;

public class PauseGui : MonoBehaviour
{
    /// <summary>
    /// Hidden while paused; its visibility just before pausing is kept in lastControlActive.
    /// </summary>
    private GameObject allControl;
	private Write myWrite;
	private ManageGUI myGui;
	private ManageQuality myQuality;
    
    public Text textQuality;
	public Text textControl;

    public Image imgCtrlButton;
    public Image imgCtrlWheel;
    public Image imgCtrlGyro;

    public Sprite ctrlEZ1;
    public Sprite ctrlEZ2;
    public Sprite ctrlHARD1;
    public Sprite ctrlHARD2;
    public Sprite ctrlGYRO1;
    public Sprite ctrlGYRO2;

    public Slider sliderQuality;
    private ManageMission myMissions;
	public GameObject buttonResetGyro;
	public GameObject tutorialGyro;

	public GameObject buttonGarage;
	public GameObject buttonRetryMission;
	public GameObject buttonAbortMission;
	public GameObject buttonRespawn;

	public GameObject buttonGyro;

	public GameObject IASi6;
	GUITexture i6Ads;

    /// <summary>
    /// While true, the control-mode handlers leave the right pad alone, so syncing the dialog to
    /// Config does not change the gameplay UI. It starts true and is cleared at the end of
    /// InitPauseDiag.
    /// </summary>
    private bool InitOnce = true;
    private bool lastControlActive = true;

    /// <summary>
    /// Collaborators are found by scene object name. If a named object is absent, Find returns null
    /// and the chained GetComponent call throws.
    /// </summary>
    void Awake() {
        allControl = GameObject.Find("AllControls");
        myQuality = (ManageQuality)GameObject.Find("Fps").GetComponent(typeof(ManageQuality));
		myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
		myGui = (ManageGUI)GameObject.Find("GuiControl").GetComponent(typeof(ManageGUI));
        myMissions = GameObject.Find("Missions").GetComponent<ManageMission>();
    }

    void InitPauseDiag()
    {
        InitOnce = true;

        if(Config.PadMode == 0) onClick_ControlEZ();
        if(Config.PadMode == 1) onClick_ControlHARD();
        if(Config.PadMode == 2) onClick_ControlGYRO();

        // Each stored quality maps to a slider value inside the band that onClick_Quality reads
        // back (0, 0.5 and 1 against thresholds 1/3 and 2/3), so opening the dialog does not shift
        // the setting.
        if(Config.Quality == -1)
        {
            sliderQuality.value = 0;
            textQuality.text = FPLocalization.Instance.GetTS("quality_fast");
        }
        if(Config.Quality == 0)
        {
            sliderQuality.value = 0.5f;
            textQuality.text = FPLocalization.Instance.GetTS("quality_norm");
        }
        if(Config.Quality == 1)
        {
            sliderQuality.value = 1f;
            textQuality.text = FPLocalization.Instance.GetTS("quality_high");
        }



        // A nonzero MissionStep means a mission is running, so retry and abort replace respawn and
        // garage.
        if (Config.MissionStep != 0)
        {
            buttonRespawn.SetActive(false);
            buttonAbortMission.SetActive(true);
            buttonGarage.SetActive(false);
            buttonRetryMission.SetActive(true);

            // Mission type 33 locks gyro selection by disabling only the Button component, leaving
            // the object visible, and shows the gyro tutorial.
            if(Config.currentMISSION != null && Config.currentMISSION.Type == 33)
            {
				buttonGyro.GetComponent<Button>().enabled = false;
				tutorialGyro.SetActive(true);			
            }
            else
            {
				buttonGyro.GetComponent<Button>().enabled = true;
                tutorialGyro.SetActive(false);
            }
        }
        else
        {
            buttonRespawn.SetActive(true);
            buttonAbortMission.SetActive(false);
            buttonGarage.SetActive(true);
            buttonRetryMission.SetActive(false);
			buttonGyro.GetComponent<Button>().enabled = true;
            buttonGyro.SetActive(true);
            tutorialGyro.SetActive(false);
        }
        InitOnce = false;
    }

    public void onClick_ControlEZ()
    {
        // Each mode handler gives its own button the ...1 sprite and the other two buttons the
        // ...2 sprite.
        imgCtrlButton.sprite = ctrlEZ1;
        imgCtrlWheel.sprite  = ctrlHARD2;
        imgCtrlGyro.sprite   = ctrlGYRO2;
        textControl.text = FPLocalization.Instance.GetTS("control_joy");
 
        Config.PadMode = 0;

        // Outside init, this re-shows the right pad that gyro mode hides.
        if(!InitOnce)
        {
            myGui.guiRightPad.gameObject.SetActive(true);
        }
        buttonResetGyro.SetActive(false);

        PlayerPrefs.SetInt("pad", Config.PadMode);
        PlayerPrefs.Save();
    }
    public void onClick_ControlHARD()
    {
        imgCtrlButton.sprite = ctrlEZ2;
        imgCtrlWheel.sprite  = ctrlHARD1;
        imgCtrlGyro.sprite   = ctrlGYRO2;
        textControl.text = "Control : Mode 2-3";

        Config.PadMode = 1;

        if(!InitOnce)
        {
            myGui.guiRightPad.gameObject.SetActive(true);
        }
        buttonResetGyro.SetActive(false);

        PlayerPrefs.SetInt("pad", Config.PadMode);
        PlayerPrefs.Save();
    }
    public void onClick_ControlGYRO()
    {
        imgCtrlButton.sprite = ctrlEZ2;
        imgCtrlWheel.sprite  = ctrlHARD2;
        imgCtrlGyro.sprite   = ctrlGYRO1;
        textControl.text = FPLocalization.Instance.GetTS("control_gyro");

        Config.PadMode = 2;

        if(!InitOnce)
        {
            myGui.guiRightPad.gameObject.SetActive(false);
        }
        buttonResetGyro.SetActive(true);

        PlayerPrefs.SetInt("pad", Config.PadMode);
        PlayerPrefs.Save();
        // Selecting gyro also recenters roll, including when InitPauseDiag restores gyro mode.
        onClick_ResetGyro();
    }

    public void onClick_Resume()
    {
        askForPause();
    }

    public void onClick_Retry()
    {
        // Calls setCan on the player, then unpauses before the mission manager aborts the current
        // mission.
        GameObject.Find("Player").GetComponent<HelicopterController>().setCan();
        askForPause();
        this.myMissions.onClickAbortMission();
    }

    public void onClick_RetryMission()
    {
        GameObject.Find("Player").GetComponent<HelicopterController>().setCan();
        askForPause();
        this.myMissions.onClickRetryMissionDuringMission();
    }

    public void onClick_Garage()
    {
		// Pausing sets the global timeScale to 0. It is reset to 1 before loading so the Garage
		// scene does not start frozen.
		Time.timeScale = 1;
        SceneManager.LoadScene("Garage");
    }

    public void onClick_GarageGameplay()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("Garage");
    }

    public void onClick_GarageInterstitial()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("Garage");
    }

    public void onClick_ResetGyro()
    {
        GameObject.Find("Player").GetComponent<InputGyro>().ResetRoll();
    }

    public void onClick_Home()
    {
		Time.timeScale = 1;
        this.myMissions.HomeClickClear();
        SceneManager.LoadScene("Menu");
    }

    /// <summary>
    /// Splits the slider into thirds. For example, 0.2 gives Config.Quality -1 with SetQuality(0),
    /// 0.5 gives 0 with SetQuality(0.5), and 0.9 gives 1 with SetQuality(1).
    /// </summary>
    public void onClick_Quality()
    {
        float lQ = sliderQuality.value;
        
        if(lQ < 1f / 3f)
        {
            Config.Quality = -1;
            myQuality.SetQuality(0);
            
            PlayerPrefs.SetInt("quality", Config.Quality);
            PlayerPrefs.Save();

            textQuality.text = FPLocalization.Instance.GetTS("quality_fast");
        }
        else if(lQ > 2f / 3f)
        {
            Config.Quality = 1;
            myQuality.SetQuality(1);
            
            PlayerPrefs.SetInt("quality", Config.Quality);
            PlayerPrefs.Save();

            textQuality.text = FPLocalization.Instance.GetTS("quality_high");
        }
        else
        {
            Config.Quality = 0;
            myQuality.SetQuality(0.5f);
            
            PlayerPrefs.SetInt("quality", Config.Quality);
            PlayerPrefs.Save();

            textQuality.text = FPLocalization.Instance.GetTS("quality_norm");
        }        
    }

    /// <summary>
    /// Branches on Config.Step. Steps 2 or 6 only pause audio and return, steps 8 to 10 do nothing,
    /// step 3 (already paused) resumes, and any other step pauses.
    /// </summary>
    public void askForPause()
    {        
		if (Config.Step == 2 || Config.Step == 6)
		{
			AudioListener.pause = true;
            print( "1111" );
			return;
        }
        else if( Config.Step == 8 || Config.Step == 9 || Config.Step == 10)
        {
            return;
        }        
		else if (Config.Step != 3)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					AndroidJavaObject mPlugin = new AndroidJavaObject("com.cyvidex.fjjymnq.vivo.PString");
                    mPlugin.CallStatic("adkaiguankongzhi" , new object[]{100});
					new AndroidJavaObject("com.cyvidex.fjjymnq.vivo.PString").CallStatic("chaping");

                    Debug.Log("@static.Call(ShowPause, Array.Empty<object>());");
				}
			}
			// LastStep holds the step to return to on resume, and Step 3 marks the paused state.
			Config.LastStep = Config.Step;
			Config.Step = 3;
			lastControlActive = allControl.activeSelf;
			allControl.SetActive(false);
            Config.showGUI = false;
			myWrite.ecrirePause();
			Time.timeScale = 0;
			print( "暂停" );
			AudioListener.pause = true;
			// InitPauseDiag runs after Step becomes 3 and time is frozen, and before the dialog is
			// shown.
			InitPauseDiag();
			this.GetComponentInParent<ManageDialog>().showPause(true);
			i6Ads = (GUITexture)IASi6.GetComponent(typeof(GUITexture));
			// A square icon scaled by WidthRatio and centered vertically near the left edge. With
			// WidthRatio 1.5 it is 300 px wide, at x 9 and y Screen.height/2 - 150.
			float iconWidth = 200 * Config.WidthRatio;
			i6Ads.pixelInset = new Rect(6 * Config.WidthRatio,
				Screen.height / 2f - iconWidth / 2f,
				iconWidth, iconWidth);
			IASi6.SetActive(true);
        }
        else
        {
			// Controls come back if they were visible before pausing or were switched on while
			// paused.
			allControl.SetActive(lastControlActive || allControl.activeSelf);
            Config.showGUI = true;
			Time.timeScale = 1;
			// Audio stays paused when muteAll is set.
			if (!Config.muteAll)
			{
				AudioListener.pause = false;
			}

			Config.Step = Config.LastStep;
			// A saved step of 7 is not restored; play resumes at step 0.
			if (Config.Step == 7)
			{
				Config.Step = 0;
			}
			myWrite.clearPause();
			this.GetComponentInParent<ManageDialog>().showPause(false);
			IASi6.SetActive(false);
        }
    }
}
