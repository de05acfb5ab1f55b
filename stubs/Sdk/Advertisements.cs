// Stand-in for Unity Ads (UnityEngine.Advertisements): a rewarded video that is always ready and reports Finished.
using System;

namespace UnityEngine.Advertisements;
public enum ShowResult { Finished }

public class ShowOptions
{
	public Action<ShowResult> resultCallback { get; set; }
}

public static class Advertisement
{
	private static bool isInitialized;

	public static bool isSupported { get { return true; } }

	public static void Initialize(string gameId, bool testMode)
	{
		if (isInitialized) return;
		isInitialized = true;
		Debug.Log("[ad] unity ads initialized");
	}

	public static bool IsReady() { return true; }

	public static void Show(ShowOptions showOptions)
	{
		Debug.Log("[ad] video");
		// Calls back immediately, whereas real Unity Ads calls back only after the video closes.
		if (showOptions != null && showOptions.resultCallback != null)
			showOptions.resultCallback(ShowResult.Finished);
	}
}
