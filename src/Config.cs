using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The static game state shared by every scene. What the scripts save to PlayerPrefs starts from
/// those keys when the game starts; the rest starts from its default.
/// </summary>
public static class Config
{
	public static bool toMenu;
	public static bool muteAll = PlayerPrefs.GetInt("muteall", 0) == 1;
	public static bool muteMusic;
	public static bool leftHand = PlayerPrefs.GetInt("lefthand", 0) == 1;
	public static int PadMode = PlayerPrefs.GetInt("pad", 0);
	public static int Quality = PlayerPrefs.GetInt("quality", 0);
	public static int STARS = PlayerPrefs.GetInt("stars", 0);
	public static int CAR = PlayerPrefs.GetInt("car", 1);
	public static Color COLORCAR = new Color(PlayerPrefs.GetFloat("color-r", 1f), PlayerPrefs.GetFloat("color-g", 1f), PlayerPrefs.GetFloat("color-b", 1f));
	public static int PubProvider = PlayerPrefs.GetInt("pubprovider", 0);
	public static int PubHz = 2;
	/// <summary>Stored inverted: "person" 0 means agreed.</summary>
	public static bool hasOptedIntoPersonalisedAds = PlayerPrefs.GetInt("person", 0) == 0;

	public static float AudioTime;
	public static int MissionStep;
	public static int Step;
	public static int LastStep;
	public static bool showGUI = true;
	/// <summary>Screen width over the 1280-pixel layout the ad images are sized for.</summary>
	public static float WidthRatio = Screen.width / 1280f;
	public static bool NOADS;
	public static bool DEBUG;
	public static float DistanceKM;
	public static float MaxSpeed;
	/// <summary>Metres per second to kilometres per hour, the unit the speed is shown in.</summary>
	public static float SpeedAdjust = 3.6f;
	public static int nbMissionRefuel;
	public static bool failedLevelInt;
	public static int menHangar;
	public static bool StatOnce;
	public static string BundleID = "com.sample.helicopter";

	public static List<Mission> AllMissions = Mission.LoadAll();
	public static Mission currentMISSION;
	public static float currentScore;
	public static float currentScore2;
	public static int winNbStar;
	public static string winScore = "0";
	public static Vector3 ForcePositionCopter;
	public static Quaternion ForceRotationCopter;
	public static Toast myToast;

	/// <summary>
	/// Records the first launch, before the first scene loads: "firstlaunch" reads 0 during it and 1
	/// on every later launch, and "secfirstlaunch" keeps its time in seconds since 2010, which the
	/// garage's time locks count from (written as the garage parses it).
	/// </summary>
	[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
	private static void RecordFirstLaunch()
	{
		PlayerPrefs.SetInt("firstlaunch", PlayerPrefs.HasKey("secfirstlaunch") ? 1 : 0);
		if (!PlayerPrefs.HasKey("secfirstlaunch"))
		{
			PlayerPrefs.SetString("secfirstlaunch", (DateTime.UtcNow - new DateTime(2010, 1, 1)).TotalSeconds.ToString());
		}
		PlayerPrefs.Save();
	}
}
