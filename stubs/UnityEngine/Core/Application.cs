// Stand-in for UnityEngine.Application on an Android device: URLs and quitting are logged.
using System;
using System.IO;

namespace UnityEngine;
public enum RuntimePlatform
{
	OSXEditor = 0,
	OSXPlayer = 1,
	WindowsPlayer = 2,
	WindowsEditor = 7,
	IPhonePlayer = 8,
	Android = 11,
	LinuxPlayer = 13,
	LinuxEditor = 16,
	WebGLPlayer = 17
}

public static class Application
{
	public static bool isPlaying { get { return true; } }
	public static bool isEditor { get { return false; } }
	public static bool isMobilePlatform { get { return true; } }
	public static bool isFocused { get { return true; } }
	public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
	public static string version { get { return "1.0"; } }
	public static string identifier { get { return "com.cytetix.su25strike"; } }
	public static int targetFrameRate { get; set; } = -1;
	public static bool runInBackground { get; set; }
	public static string dataPath { get { return AppContext.BaseDirectory; } }
	public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

	public static string persistentDataPath
	{
		get
		{
			string f = PlayerPrefs.FilePath();
			string dir = Path.GetDirectoryName(f);
			return string.IsNullOrEmpty(dir) ? AppContext.BaseDirectory : dir;
		}
	}

	public static string temporaryCachePath { get { return Path.GetTempPath(); } }

	public static void OpenURL(string url) { Debug.Log("[url] " + url); }

	public static void Quit()
	{
		Debug.Log("[quit]");
		Engine.QuitRequested = true;
	}

	public static void Quit(int exitCode) { Quit(); }
}
