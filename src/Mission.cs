using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// One mission row of StreamingAssets/missions.txt: its Id, Type (the scripts branch on 5, 19, 33, 36
/// and 39), the option opt1, the star thresholds and the words that show the score.
/// </summary>
public class Mission
{
	public int Id;
	public int Type;
	public float opt1;
	public int star2;
	public int star3;
	public string starmsg;
	public string starsigne2;
	public string starsigne3;
	public string starunite;
	/// <summary>The map (1 or 2) the mission is flown on.</summary>
	public int map;

	/// <summary>
	/// Reads every row, fields separated by ';'; lines starting with '#' are comments.
	/// </summary>
	public static List<Mission> LoadAll()
	{
		List<Mission> missions = new List<Mission>();
		foreach (string line in File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "missions.txt")))
		{
			if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
			string[] f = line.Split(';');
			missions.Add(new Mission {
				Id = int.Parse(f[0]), Type = int.Parse(f[1]), opt1 = float.Parse(f[2], CultureInfo.InvariantCulture),
				star2 = int.Parse(f[3]), star3 = int.Parse(f[4]),
				starmsg = f[5], starsigne2 = f[6], starsigne3 = f[7], starunite = f[8], map = int.Parse(f[9])
			});
		}
		return missions;
	}
}
