// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): banner and interstitial that load at once and log what they show.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api;
public enum AdPosition { Bottom }

public class AdSize
{
	public static readonly AdSize SmartBanner = new AdSize();
}

public class AdRequest
{
	public class Builder
	{
		public Builder AddTestDevice(string deviceId) { return this; }

		public AdRequest Build() { return new AdRequest(); }
	}
}

public class BannerView
{
	EventHandler<EventArgs> onAdLoaded;
	bool loaded;

	public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

	/// <summary>
	/// Loads finish inside LoadAd, and a handler added after a load runs at once; the SDK loads
	/// asynchronously and raises OnAdLoaded only when a load completes.
	/// </summary>
	public event EventHandler<EventArgs> OnAdLoaded
	{
		add
		{
			onAdLoaded += value;
			if (loaded && value != null) value(this, EventArgs.Empty);
		}
		remove { onAdLoaded -= value; }
	}

	public void LoadAd(AdRequest request)
	{
		loaded = true;
		Debug.Log("[ad] banner loaded");
		if (onAdLoaded != null) onAdLoaded(this, EventArgs.Empty);
	}

	public void Show() { Debug.Log("[ad] banner shown"); }
	public void Hide() { Debug.Log("[ad] banner hidden"); }
	public void Destroy() { Debug.Log("[ad] banner destroyed"); }
}

public class InterstitialAd
{
	bool loaded;

	public InterstitialAd(string adUnitId) { }

	public event EventHandler<EventArgs> OnAdClosed;

	public void LoadAd(AdRequest request)
	{
		loaded = true;
		Debug.Log("[ad] interstitial loaded");
	}

	public bool IsLoaded() { return loaded; }

	public void Show()
	{
		if (!loaded) return;
		loaded = false;
		Debug.Log("[ad] interstitial");
		if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
	}

	public void Destroy() { loaded = false; Debug.Log("[ad] interstitial destroyed"); }
}
