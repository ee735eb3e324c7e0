using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// The game's texts, read from StreamingAssets/strings_en.txt: "key = text" lines, where a key given
/// more than once makes an array. A missing key comes back as the key itself.
/// </summary>
public class FPLocalization
{
	private static FPLocalization instance;

	public Dictionary<string, string[]> ArrayStrings = new Dictionary<string, string[]>();

	public static FPLocalization Instance
	{
		get
		{
			if (instance == null) instance = new FPLocalization(Path.Combine(Application.streamingAssetsPath, "strings_en.txt"));
			return instance;
		}
	}

	private FPLocalization(string file)
	{
		Dictionary<string, List<string>> texts = new Dictionary<string, List<string>>();
		foreach (string line in File.ReadAllLines(file))
		{
			int equal = line.IndexOf(" = ");
			if (line.StartsWith("#") || equal < 0) continue;
			string key = line.Substring(0, equal).Trim();
			if (!texts.ContainsKey(key)) texts[key] = new List<string>();
			texts[key].Add(line.Substring(equal + 3));
		}
		foreach (KeyValuePair<string, List<string>> text in texts) ArrayStrings[text.Key] = text.Value.ToArray();
	}

	public string GetTS(string key)
	{
		string[] text;
		return ArrayStrings.TryGetValue(key, out text) ? text[0] : key;
	}

	/// <summary>Writes each digit of s with the language's digits ("digits" key).</summary>
	public string NumberToLocalizedString(string s)
	{
		string digits = GetTS("digits");
		StringBuilder localized = new StringBuilder(s.Length);
		foreach (char c in s) localized.Append(c >= '0' && c <= '9' && digits.Length == 10 ? digits[c - '0'] : c);
		return localized.ToString();
	}
}
