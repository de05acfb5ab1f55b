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

	/// <summary>
	/// Ignores the key, unlike the real SDK, which uses it to start sending events.
	/// </summary>
	public void init(string apiKey) { }

	public void logEvent(string evt, IDictionary<string, object> properties)
	{
		string props = properties == null || properties.Count == 0 ? "" :
			string.Join(", ", properties.Select(kv => kv.Key + "=" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
		Debug.Log(("[analytics] Amplitude: " + evt + " " + props).TrimEnd());
	}

	public void logRevenue(double amount)
	{
		Debug.Log("[analytics] Amplitude: revenue " + amount.ToString(CultureInfo.InvariantCulture));
	}
}
