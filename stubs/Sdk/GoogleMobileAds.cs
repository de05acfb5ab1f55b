// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): banner and interstitial that load at once and log what they show.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api;
public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }

public class AdSize
{
	public static readonly AdSize Banner = new AdSize(320, 50);
	public static readonly AdSize SmartBanner = new AdSize(0, 0);

	public int Width { get; private set; }
	public int Height { get; private set; }

	public AdSize(int width, int height) { Width = width; Height = height; }
}

public class AdRequest
{
	public List<string> TestDevices { get; private set; }

	AdRequest(List<string> testDevices) { TestDevices = testDevices; }

	public class Builder
	{
		readonly List<string> testDevices = new List<string>();

		public Builder AddTestDevice(string deviceId)
		{
			testDevices.Add(deviceId);
			return this;
		}

		public AdRequest Build() { return new AdRequest(new List<string>(testDevices)); }
	}
}

public class BannerView
{
	EventHandler<EventArgs> onAdLoaded;
	bool loaded;

	public string AdUnitId { get; private set; }

	public BannerView(string adUnitId, AdSize adSize, AdPosition position) { AdUnitId = adUnitId; }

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
	public void Destroy() { }
}

public class InterstitialAd
{
	bool loaded;

	public string AdUnitId { get; private set; }

	public InterstitialAd(string adUnitId) { AdUnitId = adUnitId; }

	public event EventHandler<EventArgs> OnAdLoaded;
	public event EventHandler<EventArgs> OnAdClosed;

	public void LoadAd(AdRequest request)
	{
		loaded = true;
		Debug.Log("[ad] interstitial loaded");
		if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
	}

	public bool IsLoaded() { return loaded; }

	public void Show()
	{
		if (!loaded) return;
		loaded = false;
		Debug.Log("[ad] interstitial");
		if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
	}

	public void Destroy() { }
}
