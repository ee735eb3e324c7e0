using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Token: 0x0200014D RID: 333
public class LostGui : MonoBehaviour
{
	// Token: 0x06000AFE RID: 2814 RVA: 0x000BA258 File Offset: 0x000B8458
	private void Awake()
	{
		// Needs an object named "Main Camera" holding a Write component at Awake.
		this.myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
	}

	// Token: 0x06000AFF RID: 2815 RVA: 0x0001E0D0 File Offset: 0x0001C2D0
	private void Start()
	{
	}

	// Token: 0x06000B00 RID: 2816 RVA: 0x000BA27C File Offset: 0x000B847C
	public void showLost(bool yes)
	{
		if (yes)
		{
			// The lost dialog appears one second after the loss.
			base.Invoke("ShowLostDialog", 1f);
			return;
		}
		base.GetComponentInParent<ManageDialog>().showLost(false);
		this.IASi6.SetActive(false);
		this.ShowInt();
	}

	// Token: 0x06000B01 RID: 2817 RVA: 0x000BA2AC File Offset: 0x000B84AC
	private void ShowLostDialog()
	{
		base.GetComponentInParent<ManageDialog>().showLost(true);
		// Step 0 offers a respawn with no abort; later steps offer a retry and an abort button.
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
		// The ad image is a 250-unit square scaled by WidthRatio, placed 6 scaled units in from
		// the top-left corner.
		float height = 250f * Config.WidthRatio;
		this.i6Ads.pixelInset = new Rect(Config.WidthRatio * 6f, (float)Screen.height - height - Config.WidthRatio * 6f, height, height);
		this.IASi6.SetActive(true);
	}

	// Token: 0x06000B02 RID: 2818 RVA: 0x000BA3B6 File Offset: 0x000B85B6
	public void onClick_Home()
	{
		// The static traffic flags survive the scene load, so they are reset before returning to
		// the menu.
		LigtoFastTraffic.desibleSpawn = false;
		LigtoFastTraffic.inMission = false;
		SceneManager.LoadScene("menu");
	}

	// Token: 0x06000B03 RID: 2819 RVA: 0x000BA3CC File Offset: 0x000B85CC
	private void ShowInt()
	{
		if (Config.NOADS)
		{
			return;
		}
		// The flag alternates on each closed lost screen, so every second one also resets
		// menHangar.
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

	// Token: 0x04000FF6 RID: 4086
	public Text myRetry;

	// Token: 0x04000FF7 RID: 4087
	public GameObject myBTAbortMission;

	// Token: 0x04000FF8 RID: 4088
	private Write myWrite;

	// Token: 0x04000FF9 RID: 4089
	public GameObject IASi6;

	// Token: 0x04000FFA RID: 4090
	private GUITexture i6Ads;
}
