using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Interface strings from Resources/Localization/en.txt, one "key=value" a line. A missing key
/// returns the key itself.
/// </summary>
public class Localizator
{
	private static Dictionary<string, string> strings;

	public static string s(string key)
	{
		if (strings == null)
			Load();

		string value;
		if (strings.TryGetValue(key, out value))
			return value;

		return key;
	}

	private static void Load()
	{
		strings = new Dictionary<string, string>();
		TextAsset asset = Resources.Load<TextAsset>("Localization/en");
		if (asset == null)
			return;

		foreach (string raw in asset.text.Split('\n'))
		{
			string line = raw.TrimEnd('\r');
			int eq = line.IndexOf('=');
			if (eq <= 0)
				continue;
			strings[line.Substring(0, eq).Trim()] = line.Substring(eq + 1);
		}
	}
}
