// Stand-in for Unity Analytics (UnityEngine.Analytics.Analytics): logs each custom event and transaction.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.Analytics;
public static class Analytics
{
	public static void CustomEvent(string customEventName)
	{
		Debug.Log("[analytics] UnityAnalytics: " + customEventName);
	}

	public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
	{
		string props = eventData == null || eventData.Count == 0 ? "" :
			" " + string.Join(", ", eventData.Select(kv => kv.Key + "=" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
		Debug.Log("[analytics] UnityAnalytics: " + customEventName + props);
	}

	/// <summary>
	/// Receipt and signature go unused, and these methods return nothing, where Unity's return an
	/// AnalyticsResult.
	/// </summary>
	public static void Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
	{
		Debug.Log("[analytics] UnityAnalytics: transaction " + productId + " " + amount.ToString(CultureInfo.InvariantCulture) + " " + currency);
	}
}
