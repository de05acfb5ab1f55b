// Stand-in for the Dordevel ad plug-in (Dordevel.DordevelAds): a component whose static ShowAd logs the ad.
using UnityEngine;

namespace Dordevel;
public class DordevelAds : MonoBehaviour
{
	public static bool isAdReady { get; set; }

	public static void ShowAd()
	{
		Debug.Log("[ad] dordevel");
	}
}
