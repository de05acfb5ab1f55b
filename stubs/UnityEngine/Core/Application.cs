// Stand-in for UnityEngine.Application on an Android device: URLs and quitting are logged.
namespace UnityEngine;
public static class Application
{
	public static bool isPlaying { get { return true; } }

	public static void OpenURL(string url) { Debug.Log("[url] " + url); }

	public static void Quit()
	{
		Debug.Log("[quit]");
		Engine.QuitRequested = true;
	}
}
