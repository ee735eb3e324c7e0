// Stand-in for the analytics service (not the service itself): each event is a printed line.
using UnityEngine;

/// <summary>
/// Garage analytics. An analytics session starts with the game and ends at the first garage exit.
/// </summary>
public static class GarageAnalytics
{
	public static bool visitedGarage;
	public static bool startSession = true;
	/// <summary>A model index to open the garage on; 0 keeps the selected model.</summary>
	public static int heliName;

	/// <summary>A launch starts from the saved visit, so "VisitGarageCount" counts on across launches.</summary>
	[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
	private static void LoadVisitedGarage()
	{
		visitedGarage = PlayerPrefs.GetFloat("visitedGarage", 0f) == 1f;
	}

	public static void ChangeColorAfterMessage(int numbercar)
	{
		Send("garage_change_color", numbercar);
	}

	public static void buyCarAfterMessage(int numbercar)
	{
		Send("garage_buy_stars", numbercar);
	}

	public static void buyCarAfterMessageIAP(int numbercar)
	{
		Send("garage_buy_iap", numbercar);
	}

	public static void JustExitGarage()
	{
		Send("garage_exit", -1);
	}

	private static void Send(string eventName, int numbercar)
	{
		Debug.Log("Analytics event " + eventName + (numbercar < 0 ? "" : " model " + (numbercar + 1)));
	}
}
