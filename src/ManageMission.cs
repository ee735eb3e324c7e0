using UnityEngine;

/// <summary>Starts, restarts and leaves the current mission for the pause dialog.</summary>
public class ManageMission : MonoBehaviour
{
	public LoadingMissionGui loadingMission;

	/// <summary>Leaves the mission for free flight.</summary>
	public void onClickAbortMission()
	{
		Config.MissionStep = 0;
		Config.Step = 0;
	}

	/// <summary>Starts the current mission again from its loading screen.</summary>
	public void onClickRetryMissionDuringMission()
	{
		Config.MissionStep = 1;
		Config.Step = 0;
		loadingMission.showLoadingMission(true, 0);
	}

	/// <summary>Clears the mission state before the menu loads.</summary>
	public void HomeClickClear()
	{
		Config.MissionStep = 0;
		Config.Step = 0;
		Config.currentMISSION = null;
	}
}
