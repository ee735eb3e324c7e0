/*
 * Shows the failure dialog one second after showLost(true) through Invoke. The retry label and
 * abort button depend on Config.MissionStep. The dialog also plays a sound, writes a message
 * through the main camera's Write component and places a square image in the top-left corner.
 * showLost(false) hides the dialog and toggles Config.failedLevelInt. onClick_Home resets the
 * traffic statics and loads the menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LostGui : MonoBehaviour
{
	private void Awake()
	{
		// An object named Main Camera carrying Write must exist at Awake.
		this.myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
	}

	private void Start()
	{
	}

	public void showLost(bool yes)
	{
		if (yes)
		{
			base.Invoke("ShowLostDialog", 1f);
			return;
		}
		base.GetComponentInParent<ManageDialog>().showLost(false);
		this.IASi6.SetActive(false);
		this.ShowInt();
	}

	private void ShowLostDialog()
	{
		base.GetComponentInParent<ManageDialog>().showLost(true);
		if (Config.MissionStep != 0)
		{
			this.myBTAbortMission.SetActive(true);
			this.myRetry.text = FPLocalization.Instance.GetTS("retry_mission");
		}
		else
		{
			this.myBTAbortMission.SetActive(false);
			this.myRetry.text = FPLocalization.Instance.GetTS("respawn");
		}
		base.GetComponent<AudioSource>().Play();
		this.myWrite.ecrireMission(FPLocalization.Instance.GetTS("mission_fail"), 1);
		this.i6Ads = (GUITexture)this.IASi6.GetComponent(typeof(GUITexture));
		// The square's side is 250 times WidthRatio, inset 6 scaled units from the left and top.
		// With a ratio of 2 it is 500 pixels at x 12, y Screen.height - 512.
		float height = 250f * Config.WidthRatio;
		this.i6Ads.pixelInset = new Rect(Config.WidthRatio * 6f, Screen.height - height - Config.WidthRatio * 6f, height, height);
		this.IASi6.SetActive(true);
	}

	public void onClick_Home()
	{
		LigtoFastTraffic.desibleSpawn = false;
		LigtoFastTraffic.inMission = false;
		SceneManager.LoadScene("menu");
	}

	private void ShowInt()
	{
		if (Config.NOADS)
		{
			return;
		}
		// The flag flips on each hide, and the hide that clears it also zeroes menHangar.
		if (Config.failedLevelInt)
		{
			Config.menHangar = 0;
			Config.failedLevelInt = false;
			Debug.Log("FAILED = FALSE");
		}
		else
		{
			Config.failedLevelInt = true;
			Debug.Log("FAILED = TRUE");
		}
	}

	public Text myRetry;

	public GameObject myBTAbortMission;

	private Write myWrite;

	public GameObject IASi6;

	private GUITexture i6Ads;
}
