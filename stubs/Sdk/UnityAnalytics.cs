// Stand-in for Unity Analytics (UnityEngine.Analytics.Analytics): logs each custom event and transaction.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.Analytics;
public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

public static class Analytics
{
	public static AnalyticsResult CustomEvent(string customEventName)
	{
		Debug.Log("[analytics] UnityAnalytics: " + customEventName);
		return AnalyticsResult.Ok;
	}

	public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
	{
		string props = eventData == null || eventData.Count == 0 ? "" :
			" " + string.Join(", ", eventData.Select(kv => kv.Key + "=" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
		Debug.Log("[analytics] UnityAnalytics: " + customEventName + props);
		return AnalyticsResult.Ok;
	}

	public static AnalyticsResult Transaction(string productId, decimal amount, string currency)
	{
		return Transaction(productId, amount, currency, null, null);
	}

	public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
	{
		Debug.Log("[analytics] UnityAnalytics: transaction " + productId + " " + amount.ToString(CultureInfo.InvariantCulture) + " " + currency);
		return AnalyticsResult.Ok;
	}
}
