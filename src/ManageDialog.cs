/*
 * Switches the pause, loading, win and lost panels under one canvas. Each show method sets its own
 * panel and the canvas, then turns the other panels off, so at most one panel is active after any
 * call. Showing win or lost first makes two static calls into a Java class through Unity's Android
 * bridge, passing 100 and then 8.
 */
using System;
using UnityEngine;

public class ManageDialog : MonoBehaviour
{
	public void showPause(bool yes)
	{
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
		// This runs for both branches, so showing or hiding pause closes the other three panels.
		this.WinUI.SetActive(false);
		this.LostUI.SetActive(false);
		this.LoadingMission.SetActive(false);
	}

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

	public void showWin(bool yes)
	{
		if (yes)
		{
			// The using blocks dispose the Java references when the calls return.
			using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject activity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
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
			this.Canvas.SetActive(false);
			this.LoadingMission.SetActive(false);
		}
		// On hide, WinUI keeps its active flag and vanishes only because the canvas is off.
		this.LoadingMission.SetActive(false);
		this.LostUI.SetActive(false);
		this.PauseUI.SetActive(false);
	}

	public void showLost(bool yes)
	{
		if (yes)
		{
			using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject activity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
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
			this.Canvas.SetActive(false);
			this.LoadingMission.SetActive(false);
		}
		// On hide, LostUI keeps its active flag and is hidden only by the canvas.
		this.LoadingMission.SetActive(false);
		this.WinUI.SetActive(false);
		this.PauseUI.SetActive(false);
	}

	public GameObject Canvas;

	public GameObject PauseUI;

	public GameObject WinUI;

	public GameObject LostUI;

	public GameObject LoadingMission;
}
