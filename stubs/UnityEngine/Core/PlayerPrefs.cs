// Stand-in for UnityEngine.PlayerPrefs: typed key/value pairs kept in a text file across runs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine;
public static class PlayerPrefs
{
	private struct Entry
	{
		public char kind;
		public string value;
	}

	private static Dictionary<string, Entry> _data;
	private static string _path;

	internal static void DropCache()
	{
		_data = null;
		_path = null;
	}

	/// <summary>
	/// Prefs live in a tab-separated UTF-8 text file, named by UNITY_PLAYERPREFS or placed under
	/// the application-data folder, not in Unity's per-platform store such as the Windows registry.
	/// </summary>
	private static string FilePath()
	{
		string env = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
		if (!string.IsNullOrEmpty(env)) return env;
		string dir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
		if (string.IsNullOrEmpty(dir)) dir = AppContext.BaseDirectory;
		return Path.Combine(dir, "dronegame", "playerprefs.txt");
	}

	private static Dictionary<string, Entry> Data
	{
		get
		{
			if (_data != null) return _data;
			_path = FilePath();
			_data = new Dictionary<string, Entry>();
			if (File.Exists(_path))
			{
				foreach (string line in File.ReadAllLines(_path, Encoding.UTF8))
				{
					string[] parts = line.Split('\t');
					if (parts.Length != 3 || parts[0].Length != 1) continue;
					_data[Unescape(parts[1])] = new Entry { kind = parts[0][0], value = Unescape(parts[2]) };
				}
			}
			return _data;
		}
	}

	private static string Escape(string s)
	{
		return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
	}

	private static string Unescape(string s)
	{
		StringBuilder sb = new StringBuilder(s.Length);
		for (int i = 0; i < s.Length; i++)
		{
			char c = s[i];
			if (c == '\\' && i + 1 < s.Length)
			{
				char n = s[++i];
				sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
			}
			else sb.Append(c);
		}
		return sb.ToString();
	}

	private static void Save()
	{
		Dictionary<string, Entry> data = Data;
		try
		{
			string dir = Path.GetDirectoryName(_path);
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, Entry> p in data)
				sb.Append(p.Value.kind).Append('\t').Append(Escape(p.Key)).Append('\t').Append(Escape(p.Value.value)).Append('\n');
			File.WriteAllText(_path, sb.ToString(), new UTF8Encoding(false));
		}
		catch (IOException e) { Debug.LogError("PlayerPrefs: " + e.Message); }
		catch (UnauthorizedAccessException e) { Debug.LogError("PlayerPrefs: " + e.Message); }
	}

	private static void Set(string key, char kind, string value)
	{
		if (key == null) throw new ArgumentNullException("key");
		Data[key] = new Entry { kind = kind, value = value };
		// Each set rewrites the whole file at once; Unity keeps changes in memory until
		// PlayerPrefs.Save or quit.
		Save();
	}

	public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
	public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
	public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }

	public static int GetInt(string key) { return GetInt(key, 0); }

	public static int GetInt(string key, int defaultValue)
	{
		Entry e;
		int v;
		if (key != null && Data.TryGetValue(key, out e) && e.kind == 'i' && int.TryParse(e.value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v)) return v;
		return defaultValue;
	}

	public static float GetFloat(string key, float defaultValue)
	{
		Entry e;
		float v;
		if (key != null && Data.TryGetValue(key, out e) && e.kind == 'f' && float.TryParse(e.value, NumberStyles.Float, CultureInfo.InvariantCulture, out v)) return v;
		return defaultValue;
	}

	public static string GetString(string key)
	{
		Entry e;
		if (key != null && Data.TryGetValue(key, out e) && e.kind == 's') return e.value;
		return "";
	}

	public static bool HasKey(string key) { return key != null && Data.ContainsKey(key); }

	public static void DeleteAll()
	{
		Data.Clear();
		Save();
	}
}
