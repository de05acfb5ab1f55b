// Stand-in for Unity Ads (UnityEngine.Advertisements): a rewarded video that is always ready and reports Finished.
using System;

namespace UnityEngine.Advertisements;
public enum ShowResult { Failed, Skipped, Finished }

public class ShowOptions
{
	public Action<ShowResult> resultCallback { get; set; }
	public string gamerSid { get; set; }
}

public static class Advertisement
{
	public static bool isSupported { get { return true; } }
	public static bool isInitialized { get; private set; }
	public static bool isShowing { get { return false; } }

	public static void Initialize(string gameId) { Initialize(gameId, false); }
	public static void Initialize(string gameId, bool testMode)
	{
		if (isInitialized) return;
		isInitialized = true;
		Debug.Log("[ad] unity ads initialized");
	}

	public static bool IsReady() { return true; }
	public static bool IsReady(string placementId) { return true; }

	public static void Show() { Show(null, null); }
	public static void Show(ShowOptions showOptions) { Show(null, showOptions); }
	public static void Show(string placementId) { Show(placementId, null); }
	public static void Show(string placementId, ShowOptions showOptions)
	{
		Debug.Log("[ad] video");
		if (showOptions != null && showOptions.resultCallback != null)
			showOptions.resultCallback(ShowResult.Finished);
	}
}
