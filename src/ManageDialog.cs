using System;
using UnityEngine;

// Token: 0x02000152 RID: 338
public class ManageDialog : MonoBehaviour
{
	// Token: 0x06000B16 RID: 2838 RVA: 0x000BB3F8 File Offset: 0x000B95F8
	public void showPause(bool yes)
	{
		// Each show method turns on its own panel and forces the other panels off, so only one
		// dialog is visible at a time.
		if (yes)
		{
			this.Canvas.SetActive(true);
			this.PauseUI.SetActive(true);
		}
		else
		{
			this.Canvas.SetActive(false);
			this.PauseUI.SetActive(false);
		}
		this.WinUI.SetActive(false);
		this.LostUI.SetActive(false);
		this.LoadingMission.SetActive(false);
	}

	// Token: 0x06000B17 RID: 2839 RVA: 0x00002BB2 File Offset: 0x00000DB2
	public void showLoadingMission(bool yes)
	{
		if (yes)
		{
			this.Canvas.SetActive(true);
			this.LoadingMission.SetActive(true);
		}
		else
		{
			this.Canvas.SetActive(false);
			this.LoadingMission.SetActive(false);
		}
		this.WinUI.SetActive(false);
		this.LostUI.SetActive(false);
		this.PauseUI.SetActive(false);
	}

	// Token: 0x06000B18 RID: 2840 RVA: 0x000BB470 File Offset: 0x000B9670
	public void showWin(bool yes)
	{
		if (yes)
		{
			// Calls the Android plugin before showing the win screen; this only works in an
			// Android player.
			using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject @static = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					Debug.Log("@static.Call(ShowWin, Array.Empty<object>());");
					new AndroidJavaObject("com.cyvidex.fjjymnq.vivo.PString", new object[0]).CallStatic("adkaiguankongzhi", new object[]
					{
						100
					});
					new AndroidJavaObject("com.cyvidex.fjjymnq.vivo.PString", new object[0]).CallStatic("adkaiguankongzhi", new object[]
					{
						8
					});
				}
			}
			this.Canvas.SetActive(true);
			this.WinUI.SetActive(true);
		}
		else
		{
			// Hiding the win screen hides the whole canvas but leaves WinUI itself active for the
			// next show.
			this.Canvas.SetActive(false);
			this.LoadingMission.SetActive(false);
		}
		this.LoadingMission.SetActive(false);
		this.LostUI.SetActive(false);
		this.PauseUI.SetActive(false);
	}

	// Token: 0x06000B19 RID: 2841 RVA: 0x000BB5B0 File Offset: 0x000B97B0
	public void showLost(bool yes)
	{
		if (yes)
		{
			// The same plugin calls as in showWin run before the lost screen appears.
			using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject @static = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					Debug.Log("@static.Call(ShowWin, Array.Empty<object>());");
					new AndroidJavaObject("com.cyvidex.fjjymnq.vivo.PString", new object[0]).CallStatic("adkaiguankongzhi", new object[]
					{
						100
					});
					new AndroidJavaObject("com.cyvidex.fjjymnq.vivo.PString", new object[0]).CallStatic("adkaiguankongzhi", new object[]
					{
						8
					});
				}
			}
			this.Canvas.SetActive(true);
			this.LostUI.SetActive(true);
		}
		else
		{
			// As in showWin, LostUI stays active when hidden; only the canvas goes off.
			this.Canvas.SetActive(false);
			this.LoadingMission.SetActive(false);
		}
		this.LoadingMission.SetActive(false);
		this.WinUI.SetActive(false);
		this.PauseUI.SetActive(false);
	}

	// Token: 0x0400101F RID: 4127
	public GameObject Canvas;

	// Token: 0x04001020 RID: 4128
	public GameObject PauseUI;

	// Token: 0x04001021 RID: 4129
	public GameObject WinUI;

	// Token: 0x04001022 RID: 4130
	public GameObject LostUI;

	// Token: 0x04001023 RID: 4131
	public GameObject LoadingMission;
}
