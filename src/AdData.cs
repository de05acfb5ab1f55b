using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Dordevel;

public static class AdData {
    public static BannerView BannerView = null;
    public static InterstitialAd InterstitialAd;
    static int AdFlag;
    static bool _loaded;
    public static bool IsEnabled;

    public static void Init() {
        if (_loaded)
            return;
        IsEnabled = PlayerPrefs.GetInt("AdOff", 0) == 0;
        AdInit();
        _loaded = true;
    }

    static void AdInit() {
        #if UNITY_ANDROID
        BannerInterstInit();
        // Amplitude
        Amplitude amplitude = Amplitude.Instance;
        amplitude.logging = true;
        amplitude.init("YOUR_AMPLITUDE_API_KEY");

        int appStartCount = PlayerPrefs.GetInt("ApplicatonStartCount", 0) + 1;
        amplitude.logEvent("Application", new Dictionary<string, object>() { { "Start", appStartCount }});
        PlayerPrefs.SetInt("ApplicatonStartCount", appStartCount);

        // Unity Ads
        if (Advertisement.isSupported) {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        }
        #endif

		#if UNITY_IOS
		if (Advertisement.isSupported) {
			Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
		}
		#endif
    }

    /// <summary>
    /// Реинициализация рекламных баннеров и межстраничных. Условия для показа хранятся в bool "IsEnabled"
    /// Если ad == 0, либо ! true , то всё выключено. Если !=0 или true, то включаемся.
    /// </summary>
    /// <param name="adEnable"></param>
    public static void AdReInit(bool adEnable = true) {
        if (!_loaded)
            Init();
        IsEnabled = adEnable;
        PlayerPrefs.SetInt("AdOff", adEnable ? 0 : 1);
        BannerInterstInit();
    }

    static void BannerInterstInit() {
        #if UNITY_ANDROID
        if (IsEnabled) {
            if (BannerView == null) {
                BannerView = new BannerView("YOUR_ADMOB_BANNER_ID", AdSize.SmartBanner, AdPosition.Bottom);
                AdRequest request = new AdRequest.Builder().Build();
                BannerView.LoadAd(request);
                BannerView.OnAdLoaded += (sender, args) => { BannerView.Show(); };
            }
            if (InterstitialAd == null) {
                InterstitialAd = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_ID");
                AdRequest requestFS = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
                InterstitialAd.LoadAd(requestFS);
                InterstitialAd.OnAdClosed += (sender, args) => { InterstitialAd.LoadAd(requestFS); };
            }
        } else {
            if (BannerView != null) {
                BannerView.Hide();
                BannerView.Destroy();
                BannerView = null;
            }
            if (InterstitialAd != null) {
                InterstitialAd.Destroy();
                InterstitialAd = null;
            }
        }
        #endif
    }

    public static void ShowAd() {
        if (!IsEnabled)
            return;
        
        if (DordevelAds.isAdReady) {
            DordevelAds.ShowAd();
            AdFlag = 0;
        } else if (InterstitialAd != null && InterstitialAd.IsLoaded()) {
            InterstitialAd.Show();
            AdFlag++;
        }
    }

    public static void ShowVideoAd(string item, Action<string> callback) {
        if (IsEnabled) {
            if (Advertisement.IsReady()) {
                Advertisement.Show(new ShowOptions() {
                    resultCallback = (result) => {
						if (result == ShowResult.Finished) {
							if (callback != null) {
								callback(item);
							}
						}
                    }
                });
            }
        } else {
            if (callback != null)
                callback(item);
        }
    }

    public static bool isVideoAdReady { get { return Advertisement.IsReady(); } }
}
