using UnityEngine;

/// <summary>
/// Whether every mission of a map has been won: each has a best star count saved under
/// "mission_<Id>" (mission 41 under mission 1, as the win screen saves it).
/// </summary>
public static class checkCompleteLevels
{
	public static bool map1Complete { get { return mapComplete(1); } }

	public static bool map2Complete { get { return mapComplete(2); } }

	private static bool mapComplete(int map)
	{
		foreach (Mission mission in Config.AllMissions)
		{
			int id = mission.Id == 41 ? 1 : mission.Id;
			if (mission.map == map && PlayerPrefs.GetInt("mission_" + id, 0) == 0) return false;
		}
		return true;
	}
}
