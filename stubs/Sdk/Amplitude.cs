// Stand-in for the Amplitude analytics SDK: a singleton that logs each event.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Amplitude
{
	static Amplitude instance;

	public static Amplitude Instance
	{
		get
		{
			if (instance == null) instance = new Amplitude();
			return instance;
		}
	}

	public bool logging;
	public string apiKey { get; private set; }

	public void init(string apiKey) { this.apiKey = apiKey; }

	public void logEvent(string evt) { logEvent(evt, null); }

	public void logEvent(string evt, IDictionary<string, object> properties)
	{
		Debug.Log(("[analytics] Amplitude: " + evt + " " + FormatProperties(properties)).TrimEnd());
	}

	public void logRevenue(double amount)
	{
		Debug.Log("[analytics] Amplitude: revenue " + amount.ToString(CultureInfo.InvariantCulture));
	}

	internal static string FormatProperties(IDictionary<string, object> properties)
	{
		if (properties == null || properties.Count == 0) return "";
		return string.Join(", ", properties.Select(kv => kv.Key + "=" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
	}
}
