/*
 * Main controller for the menu scene. Awake stores the static instance, finds or creates the ads
 * plugin object, and initialises ad data, analytics and the tutorial. The button handlers play a
 * click sound, switch windows or stages through WindowsManager, log analytics events and refresh
 * the shop buyer display. On the first start in a session, a coroutine shows an ad after one
 * second unless the player starts the game or opens more games first.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Dordevel;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    public static GameController instance = null;
    public DordevelAds evvovioAds {get; private set;}

    public WindowsManager windows;
    public TutorialHighlight tutorial;
    public TutorController tutor;
    public GiftManager gifts;
    public GameObject rateWindow;

    public Text HungarHead;
    public Text WeaponHead;
    public Comic Comics;

    private GameObject evvovioPrefab;

    void Awake()
    {
        instance = this;
        PlayerInfo.SetDefaults();
        // The plugin object is found by name before any new one is created, so a copy that already
        // exists in the scene is reused rather than duplicated.
        evvovioPrefab = GameObject.Find(@"UnityDordevelSDKPlugin");
        if (evvovioPrefab == null)
        {
            evvovioPrefab = Instantiate(Resources.Load("DordevelSDK/UnityDordevelSDKPlugin")) as GameObject;
            evvovioPrefab.name = @"UnityDordevelSDKPlugin";
        }

        evvovioAds = evvovioPrefab.GetComponent<DordevelAds>();

        AdData.Init();
        Analytics.Init();

        gifts = GetComponent<GiftManager>();

        _lastShowAd = DateTime.Now;
        // Keeps the screen from dimming while this controller is running.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        tutor.Init();
    }

    public IEnumerator WazzStartAdCor;

    /// <summary>
    /// Waits, shows an ad, and saves the show time as a binary DateTime string in PlayerPrefs.
    /// </summary>
    public IEnumerator WazzStartAd(float time)
    {
        yield return new WaitForSeconds(time);
        Dordevel.DordevelAds.ShowAd();
        PlayerPrefs.SetString("wazzad_showtime", System.DateTime.Now.ToBinary().ToString());
        if (WazzStartAdCor != null)
        {
            StopCoroutine(WazzStartAdCor);
        }
    }

    // Use this for initialization
    void Start()
    {
        windows = GetComponent<WindowsManager>();

        SoundManager.Play("menu_music", true, true);        
        // Constants.firstStart is cleared here, so the delayed ad is scheduled only the first time
        // this menu starts.
        if (Constants.firstStart) {
			Constants.firstStart = false;
			WazzStartAdCor = WazzStartAd(1.0f);
			StartCoroutine(WazzStartAdCor);
		}
    }

    // Update is called once per frame
    void Update()
    {
        // The Escape key quits from the Main window and otherwise acts like the Back button.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (WindowsManager.currentWindow == Constants.Window.Main)
            {
                Application.Quit();
            }
            else
            {
                Back();
            }
        }
    }

    public void StartGame()
    {
        // Stopping the pending coroutine prevents the delayed ad from appearing after the player
        // has already left the start screen.
        if (WazzStartAdCor != null)
        {
            StopCoroutine(WazzStartAdCor);
        }
        SoundManager.Play("click");
        windows.ShowWindow(Constants.Window.Main);
        windows.ShowStage(2);
        // The comic plays until its end callback saves ComicShowed = 1. After that it stays
        // hidden.
        if (PlayerPrefs.GetInt("ComicShowed", 0) == 1)
        {
            Comics.gameObject.SetActive(false);
        }
        else
        {
            Comics.Init(() => {PlayerPrefs.SetInt("ComicShowed", 1);});
        }
    }


    public void MoreGames()
    {
        if (WazzStartAdCor != null)
        {
            StopCoroutine(WazzStartAdCor);
        }
        SoundManager.Play("click");
        Application.OpenURL("market://search?q=pub:" + "CyteTix");
    }

    public void Next()
    {
        SoundManager.Play("click");
        switch (WindowsManager.currentStage)
        {
            case Constants.Stage.Hangar:
                Analytics.LogEvent("drone_next");
                break;
            case Constants.Stage.Weapon:
                Analytics.LogEvent("weapon_next");
                break;
            case Constants.Stage.Mission:
                Analytics.LogEvent("mission_next");
                break;
        }
        // During the tutorial, the stage advances with a second argument of false. At tutorial
        // step 5, moving on closes the tutorial and marks it finished by setting both the saved
        // and current step to maxTutor.
        if (instance.tutor.currentTutor < instance.tutor.maxTutor)
        {
            windows.ShowStage(true,false);
            switch (instance.tutor.currentTutor)
            {
                case 5:
                    tutor.Close(false);
                    PlayerPrefs.SetInt("tutor", instance.tutor.maxTutor);
                    instance.tutor.currentTutor = instance.tutor.maxTutor;
                    Analytics.LogEvent("tutorial_5");
                    break;
            }
        }
        else
        {
            windows.ShowStage(true);
        }
        ShopWindow.instance.buyer.SetValues(false);
    }

    public void ShowStage(int num)
    {
        SoundManager.Play("click");

        if (instance.tutor.currentTutor < instance.tutor.maxTutor)
        {
            windows.ShowStage(num);
            switch (instance.tutor.currentTutor)
            {
                case 5:
                    // At step 5 the tutorial ends only if the chosen stage is not 2.
                    if (num != 2)
                    {
                        tutor.Close(false);
                        PlayerPrefs.SetInt("tutor", instance.tutor.maxTutor);
                        instance.tutor.currentTutor = instance.tutor.maxTutor;
                        Analytics.LogEvent("tutorial_5");
                    }
                    break;
            }
        }
        else
        {
            windows.ShowStage(num);
        }
        // Highlights the header that matches the current stage: white for the active one and gray
        // for the other.
        if (windows.GetCurrentStage() == Constants.Stage.Hangar)
        {
            HungarHead.color = Color.white;
            WeaponHead.color = Color.gray;
        }
        else
        {
            HungarHead.color = Color.gray;
            WeaponHead.color = Color.white;
        }
        ShopWindow.instance.buyer.SetValues(false);
    }

    public void Back()
    {
        SoundManager.Play("click");
        // Going back while the tutorial is open cancels it: ammo is reset and tutorial progress
        // drops to step 1, with 0 saved.
        if (tutor.gameObject.activeSelf)
        {
            tutor.Close();
            PlayerInfo.ResetAmmo();
            PlayerPrefs.SetInt("tutor", 0);
            instance.tutor.currentTutor = 1;
        }

        switch (WindowsManager.currentStage)
        {
            case Constants.Stage.Hangar:
                Analytics.LogEvent("drone_back");
                break;
            case Constants.Stage.Weapon:
                Analytics.LogEvent("weapon_back");
                break;
            case Constants.Stage.Mission:
                Analytics.LogEvent("mission_back");
                break;
        }
        windows.ShowStage(false);
    }

    public void ShowShopMoney()
    {
        SoundManager.Play("click");
        ShopWindow.ShowMoney();
    }

    public void ShowShopPremium()
    {
        SoundManager.Play("click");
        ShopWindow.ShowPremium();
    }

    public void ShowShopFuel()
    {
        SoundManager.Play("click");
        ShopWindow.ShowFuel();
    }

    public void ShowSettings()
    {
        WindowPauseController.Show();
    }

    private int countAd;
    private DateTime _lastShowAd;
    public void ShowAd()
    {
        // Ads are not shown while a tutorial is active.
        if (! TutorController.Active)
        {
            AdData.ShowAd();
        }
    }

    public void CloseRate()
    {
        rateWindow.SetActive(false);
    }

    public void RateNow()
    {
        CloseRate();
        // Credits 200 money before opening the store page, so the reward does not depend on the
        // player actually rating.
        PlayerInfo.Add(PlayerInfo.Param.Money, 200);
        ShopWindow.instance.buyer.SetValues(false);
        Application.OpenURL("market://details?id=com.cytetix.su25strike");
    }

    public void ShowRate()
    {
        rateWindow.SetActive(true);
    }

    public void ShowCards()
    {
        SoundManager.Play("click");
        CardsWindow.Show();
    }
}
