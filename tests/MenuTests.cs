/*
 * Drives the menu scenes through the shared TestHost command console and checks the resulting
 * window list, log lines, saved preferences and PlayerInfo balances. Each test begins with
 * TestHost.Start, which is expected to give first-launch defaults. Run returns the text the host
 * logs for that command, so assertions search that text for window names, sound, ad and analytics
 * lines. The tests cover launch, stage navigation, hangar and weapon purchases, mission unlocking,
 * fuel refill, the daily gift chain, rating, the tutorial and notifications.
 */
using System;
using UnityEngine;
using Xunit;
using P = PlayerInfo.Param;

public class MenuTests
{
    /// <summary>
    /// Returns only what this command logged, so a search of the returned text sees nothing from
    /// earlier commands.
    /// </summary>
    static string Run(string command) => TestHost.Run(command);
    static float Get(P param) => PlayerInfo.Get(param);

    /// <summary>
    /// Drags the comic 300 units to the left once per page and waits a second after each drag so
    /// the page can settle. Only the wait output is collected, so callers see what appeared as the
    /// pages changed.
    /// </summary>
    static string Swipe(string comic, int pages)
    {
        string screen = string.Empty;
        for (int i = 0; i < pages; i++)
        {
            Run("drag " + comic + " -300 0");
            screen += Run("wait 1");
        }
        return screen;
    }

    [Fact]
    public void FirstLaunchDefaultsAdsOnceAndMusic()
    {
        TestHost.Start();
        Assert.Equal(1000, Get(P.Money));
        Assert.Equal(0, Get(P.PremiumMoney));
        Assert.Equal(120, Get(P.CurrentFuel));
        // Startup output is spread over time, so 1.2 seconds of frames are run before the log is
        // searched for music and ad loading.
        var screen = Run("wait 1.2");
        Assert.Contains("[sound] Play menu_music", screen);
        Assert.Contains("[ad] banner loaded", screen);
        Assert.Contains("[ad] interstitial loaded", screen);
        Assert.Contains("Application Start", screen);
        Assert.Contains("[ad] dordevel", screen);
        // The ad show time is stored at launch, and the same ad is then missing after the Start
        // scene reloads, so it appears once per launch and not once per scene.
        Assert.NotEqual(string.Empty, PlayerPrefs.GetString("wazzad_showtime"));

        Run("call WindowsManager.GoToScene Start Hangar");
        Assert.DoesNotContain("[ad] dordevel", Run("wait 1.2"));
        Assert.True(TestHost.IsShown("StartWindow"));
    }

    [Fact]
    public void StartGameShowsMissionStageAndStoryComicOnce()
    {
        TestHost.Start();
        var screen = Run("call GameController.StartGame");
        Assert.Contains("windows: MainWindow, MissionStage", screen);
        // Page 2 text missing on entry shows that the comic opens on its first page.
        Assert.DoesNotContain("StoryComicPage2Text", screen);
        Assert.True(TestHost.IsShown("StoryComic"));
        Swipe("StoryComic", 2);
        // Two swipes still leave the comic up and the third closes it, so the story comic has
        // three pages.
        Assert.True(TestHost.IsShown("StoryComic"));
        Swipe("StoryComic", 1);
        Assert.False(TestHost.IsShown("StoryComic"));
        // This saved flag is why the second StartGame below skips the comic.
        Assert.Equal(1, PlayerPrefs.GetInt("ComicShowed"));

        Run("call WindowsManager.GoToScene Start Hangar");
        Run("call GameController.StartGame");
        Assert.False(TestHost.IsShown("StoryComic"));
    }

    [Fact]
    public void StagesTabsHeadersBackAndEscape()
    {
        TestHost.Start();
        Run("call GameController.StartGame");
        // ShowStage returns the new window list, and the selected tab's label turns white while
        // the others stay gray.
        Assert.Contains("HangarStage", Run("call GameController.ShowStage 0"));
        Assert.Equal(Color.white, TestHost.Find("HangarTabButton").GetComponent<UnityEngine.UI.Text>().color);
        Assert.Equal(Color.gray, TestHost.Find("WeaponTabButton").GetComponent<UnityEngine.UI.Text>().color);
        var screen = Run("call GameController.Next");
        Assert.Contains("WeaponStage", screen);
        // Next sends the same event name to both analytics backends.
        Assert.Contains("Amplitude: drone_next", screen);
        Assert.Contains("UnityAnalytics: drone_next", screen);
        Assert.Contains("MissionStage", Run("call GameController.ShowStage 2"));
        Assert.Equal(Color.white, TestHost.Find("WeaponTabButton").GetComponent<UnityEngine.UI.Text>().color);
        // Back from the mission stage logs its own event and steps back one stage. Two more Backs
        // leave the main window for the start window.
        screen = Run("call GameController.Back");
        Assert.Contains("mission_back", screen);
        Assert.Contains("WeaponStage", screen);
        Run("call GameController.Back");
        screen = Run("call GameController.Back");
        Assert.Contains("windows: StartWindow", screen);
        Assert.False(TestHost.IsShown("MainWindow"));

        Run("call GameController.StartGame");
        // Escape on the main window quits the application and does not just step back a stage.
        Assert.Contains("[quit]", Run("key Escape"));
    }

    [Fact]
    public void HangarMoneyMedalsMaxAndNoMoney()
    {
        TestHost.Start();
        Run("call GameController.StartGame");
        Run("call GameController.ShowStage 0");
        // The level-1 speed upgrade costs 2 500 money against a starting balance of 1000. Prices
        // print with a space between thousands.
        Assert.Equal("2 500", TestHost.Text("HangarSpeedPrice"));
        var screen = Run("call StageHangarController.Buy 0");
        Assert.Contains("NoMoneyPopup", screen);
        // The popup shows the shortfall: 2500 price minus 1000 balance is 1500.
        Assert.Equal("1 500", TestHost.Text("NoMoneyValue"));
        Run("call NoMoneyPopup.Close");

        PlayerInfo.Set(P.Money, 3000);
        Run("call StageHangarController.Buy 0");
        Assert.Equal(500, Get(P.Money));
        Assert.Equal(1, HangarPrefs.GetProgress(P.Speed));
        Assert.Equal("1/5", TestHost.Text("HangarSpeedLevel"));
        // Buying level 1 takes 2500 from 3000, leaving 500. The expected speed is the 800 base
        // times 1.5 twice.
        Assert.Equal(800f * 1.5f * 1.5f, PlayerInfo.GetDroneInfo().speed);

        PlayerInfo.Set(P.Speed, 3);
        PlayerInfo.Set(P.PremiumMoney, 500);
        Run("call StageHangarController.Refresh");
        // From level 3 onward the upgrade is paid in medals, so after Refresh the price is 450 and
        // Buy leaves money at 500.
        Assert.Equal("450", TestHost.Text("HangarSpeedPrice"));
        Run("call StageHangarController.Buy 0");
        Assert.Equal(50, Get(P.PremiumMoney));
        Assert.Equal(500, Get(P.Money));
        Assert.Equal(4, HangarPrefs.GetProgress(P.Speed));
        Run("call StageHangarController.Buy 0");
        // The next level then costs 850 medals, so a 50 balance is 800 short. The 900 purchase
        // below leaves exactly 50, which gives the same 850.
        Assert.Equal("800", TestHost.Text("NoMoneyValue"));
        Run("call NoMoneyPopup.Close");

        PlayerInfo.Set(P.PremiumMoney, 900);
        Run("call StageHangarController.Buy 0");
        Assert.Equal(5, HangarPrefs.GetProgress(P.Speed));
        Assert.Equal(Localizator.s("hangar_pref_max"), TestHost.Text("HangarSpeedMax"));
        Assert.False(TestHost.IsShown("HangarSpeedBuyButton"));
        // At level 5 the buy button is hidden, and Buy takes nothing and opens no popup.
        Run("call StageHangarController.Buy 0");
        Assert.Equal(50, Get(P.PremiumMoney));
        Assert.False(TestHost.IsShown("NoMoneyPopup"));
    }

    [Fact]
    public void WeaponPackAndInventory()
    {
        TestHost.Start();
        Run("call GameController.StartGame");
        Run("call GameController.ShowStage 1");
        Assert.False(TestHost.IsShown("InventoryBomb"));
        Run("call StageWeaponController.Buy 4");
        // A bomb pack costs its list price and adds a full pack of 10 shots. The inventory row
        // shows the item name and the count.
        Assert.Equal(1000 - WeaponList.GetPrice(Constants.Weapons.Bomb), Get(P.Money));
        Assert.Equal(WeaponList.GetCountInPack(Constants.Weapons.Bomb), PlayerInfo.GetWeaponAmmo(Constants.Weapons.Bomb));
        Assert.Equal("10", TestHost.Text("BombAmmo"));
        Assert.Equal(Localizator.s("weapon_bomb") + " x10", TestHost.Text("InventoryBomb"));
        Assert.Contains("NoMoneyPopup", Run("call StageWeaponController.Buy 4"));
        // A failed second purchase leaves the ammo at 10, and the popup shows price minus
        // remaining money as 600.
        Assert.Equal("600", TestHost.Text("NoMoneyValue"));
        Assert.Equal(10, PlayerInfo.GetWeaponAmmo(Constants.Weapons.Bomb));
    }

    [Fact]
    public void UnlockChainLockedChoiceAndOutOfFuel()
    {
        TestHost.Start();
        Run("call GameController.StartGame");
        Assert.Equal(Localizator.s("mission_locked"), TestHost.Text("Mission4State"));
        // Choose reports its bool result in the log. A locked mission is refused, and the current
        // scene stays 0.
        Assert.Contains("= False", Run("call StageMissionController.Choose 3"));
        Assert.Equal(0, Constants.currentScene);

        // Completing mission index 2 opens the next two missions and keeps the sixth locked. The
        // chosen index then becomes currentScene.
        PlayerInfo.Set(Constants.missionScenes[2], 1);
        Run("call WindowsManager.GoToScene Start Hangar");
        Run("call GameController.StartGame");
        Assert.Equal(Localizator.s("mission_done"), TestHost.Text("Mission3State"));
        Assert.Equal(Localizator.s("mission_open"), TestHost.Text("Mission4State"));
        Assert.Equal(Localizator.s("mission_open"), TestHost.Text("Mission5State"));
        Assert.Equal(Localizator.s("mission_locked"), TestHost.Text("Mission6State"));
        Assert.Contains("= True", Run("call StageMissionController.Choose 3"));
        Assert.Equal(3, Constants.currentScene);

        // One unit below the start cost opens the out-of-fuel window instead of starting, so the
        // scene stays on the UI scene.
        PlayerInfo.Set(P.CurrentFuel, Constants.fuelToStart - 1);
        var screen = Run("call GameController.Next");
        Assert.Contains("fuel_end", screen);
        Assert.True(TestHost.IsShown("EndFuelWindow"));
        Assert.Equal("UI", TestHost.Scene);

        PlayerInfo.Set(P.CurrentFuel, 120);
        Run("call EndFuelWindow.Close");
        Run("call GameController.Next");
        // A successful start charges the fuel cost once, then shows the mission's comic. Its saved
        // flag uses the zero-based index 3 for Mission4.
        Assert.Equal(120 - Constants.fuelToStart, Get(P.CurrentFuel));
        Assert.True(TestHost.IsShown("MissionComic4"));
        Swipe("MissionComic4", 3);
        Assert.Equal(1, PlayerPrefs.GetInt("ComicMissionShowed3"));
        Assert.Equal("Mission4", TestHost.Scene);
    }

    [Fact]
    public void FuelRefillsAMinuteAndOfflineMinutes()
    {
        TestHost.Start();
        PlayerInfo.Set(P.CurrentFuel, 100);
        // A session of 5.5 minutes: quitting saves its end, so its minutes aren't counted again.
        PlayerPrefs.SetString("LastFuelTimer", DateTime.Now.AddMinutes(-5.5).ToString());
        TestHost.Restart();
        // The restart takes the saved end of the previous session as its time base, so the 5.5
        // minutes are not credited here.
        Assert.Equal(100, Get(P.CurrentFuel));
        // After Unload no session end is saved, so the second restart credits five whole minutes
        // of absence, one unit each, and drops the half minute.
        Engine.Unload();
        // 5.5 minutes away.
        PlayerPrefs.SetString("LastFuelTimer", DateTime.Now.AddMinutes(-5.5).ToString());
        TestHost.Restart();
        Assert.Equal(105, Get(P.CurrentFuel));
        Run("call GameController.StartGame");
        // The countdown shows seconds while the next unit is still running.
        Assert.EndsWith(Localizator.s("sec"), TestHost.Text("FuelTimerText"));
        Run("wait 60");
        // Another 60 seconds of play adds one more unit.
        Assert.Equal(106, Get(P.CurrentFuel));
        Assert.Equal("106/120", TestHost.Text("BalanceFuel"));

        PlayerInfo.Set(P.CurrentFuel, 119);
        Run("wait 60");
        Assert.Equal(120, Get(P.CurrentFuel));
        Run("wait 1.1");
        // At the 120 cap the refill stops and the countdown text is hidden about a second later.
        Assert.False(TestHost.IsShown("FuelTimerText"));
    }

    [Fact]
    public void DailyGiftChain()
    {
        TestHost.Start();
        Run("call GameController.StartGame");
        // The first launch gift window is closed without claiming, so the next entry offers the
        // first gift again.
        Run("call GiftManager.CloseGiftWindow");
        Run("call WindowsManager.GoToScene Start Hangar");
        Assert.Contains("GiftWindow", Run("call GameController.StartGame"));
        // The first gift is 500 money, which lands 1000 on 1500.
        Assert.Equal("500 ", TestHost.Text("gift_popup_frame_inner_text"));
        Run("call GiftManager.GetGiftButton");
        Assert.Equal(1500, Get(P.Money));
        Assert.False(TestHost.IsShown("GiftWindow"));

        // Dates the last claim the given number of days plus an hour ago. It is saved as
        // DateTime.ToBinary text, and the menu is then reentered so the gift check runs again.
        Action<int> reopen = days =>
        {
            PlayerPrefs.SetString("gift_date", DateTime.Now.AddDays(-days).AddHours(-1).ToBinary().ToString());
            Run("call WindowsManager.GoToScene Start Hangar");
            Run("call GameController.StartGame");
        };
        // One day later the chain moves on to the bomb gift, which credits the menu count of bomb
        // ammo and shows the bomb in the inventory.
        reopen(1);
        Assert.Equal(WeaponList.GetMenuCount(Constants.Weapons.Bomb) + " ", TestHost.Text("gift_popup_frame_inner_text"));
        Run("call GiftManager.GetGiftButton");
        Assert.Equal(WeaponList.GetMenuCount(Constants.Weapons.Bomb), PlayerInfo.GetWeaponAmmo(Constants.Weapons.Bomb));
        Assert.True(TestHost.IsShown("InventoryBomb"));

        // Three days later the chain starts again from the 500 gift, and the saved counter becomes
        // 1.
        reopen(3);
        Assert.Equal("500 ", TestHost.Text("gift_popup_frame_inner_text"));
        Run("call GiftManager.GetGiftButton");
        Assert.Equal(1, PlayerPrefs.GetInt("gift"));

        // With the counter at the gift count the chain has ended, so no window opens.
        PlayerPrefs.SetInt("gift", GiftList.GetCount());
        reopen(1);
        Assert.False(TestHost.IsShown("GiftWindow"));
    }

    [Fact]
    public void RateWindowPaysAndOpensTheStore()
    {
        TestHost.Start();
        Run("call GameController.StartGame");
        Assert.Contains("RateWindow", Run("call GameController.ShowRate"));
        Run("call GameController.CloseRate");
        Assert.False(TestHost.IsShown("RateWindow"));
        Run("call GameController.ShowRate");
        var screen = Run("call GameController.RateNow");
        Assert.Contains("[url] market://details?id=com.cytetix.su25strike", screen);
        // Rating pays 200 money on top of the starting 1000 and closes the window.
        Assert.Equal(1200, Get(P.Money));
        Assert.Equal("1 200", TestHost.Text("BalanceMoney"));
        Assert.False(TestHost.IsShown("RateWindow"));
    }

    [Fact]
    public void MoreGamesOpensThePublisherPage()
    {
        TestHost.Start();
        // The command only logs the store URL it would open.
        Assert.Contains("[url] market://search?q=pub:CyteTix", Run("call GameController.MoreGames"));
    }

    [Fact]
    public void TutorialStepsEndAtFiveAndResetOnBack()
    {
        TestHost.Start();
        // A fresh launch starts the tutorial with its pointer on the play button.
        Assert.Equal("^ PlayButton", TestHost.Text("TutorialPointer"));
        Assert.True(TutorController.Active);
        Run("call GameController.StartGame");
        // Entering the game saves step 2. A restart then does not run step 2 again.
        Assert.Equal(2, PlayerPrefs.GetInt("tutor"));
        TestHost.Restart();
        Assert.DoesNotContain("tutorial_2", Run("wait 0.1"));
        Assert.Equal(2, PlayerPrefs.GetInt("tutor"));
        Run("call GameController.StartGame");
        Assert.EndsWith("HangarTabButton", TestHost.Text("TutorialPointer"));
        Run("call GameController.ShowStage 0");
        Assert.EndsWith("NextButton", TestHost.Text("TutorialPointer"));
        Run("call GameController.Next");
        Assert.EndsWith("ExplosiveBuyButton", TestHost.Text("TutorialPointer"));
        Run("call StageWeaponController.Buy 0");
        // Buying the highlighted weapon moves the saved step to 5, and the following Next ends the
        // tutorial at 6.
        Assert.Equal(5, PlayerPrefs.GetInt("tutor"));
        Run("call GameController.Next");
        Assert.False(TestHost.IsShown("Tutor"));
        Assert.False(TestHost.IsShown("TutorialHighlight"));
        Assert.False(TutorController.Active);
        Assert.Equal(6, PlayerPrefs.GetInt("tutor"));

        TestHost.Start();
        Run("call GameController.StartGame");
        Run("call GameController.ShowStage 1");
        // In a new tutorial run, bomb ammo given on the weapon stage is removed by Back, which
        // also resets the saved step to 0.
        PlayerInfo.SetWeaponAmmo(Constants.Weapons.Bomb, 10);
        Run("call GameController.Back");
        Assert.Equal(0, PlayerPrefs.GetInt("tutor"));
        Assert.Equal(0, PlayerInfo.GetWeaponAmmo(Constants.Weapons.Bomb));
        Assert.False(TestHost.IsShown("InventoryBomb"));
        Assert.False(TestHost.IsShown("TutorialHighlight"));
    }

    [Fact]
    public void AdsNotInTutorialAfterFightAndBothAnalytics()
    {
        TestHost.Start();
        // One frame's wait lets the tutorial start before ShowAd is tried. While it runs, ShowAd
        // logs no ad.
        Run("wait 0.02");
        Assert.True(TutorController.Active);
        Assert.DoesNotContain("[ad]", Run("call GameController.ShowAd"));
        // Step 6 marks the tutorial as done. It takes effect after the scene reloads.
        PlayerPrefs.SetInt("tutor", 6);
        Run("call WindowsManager.GoToScene Start Hangar");
        Assert.False(TutorController.Active);
        Assert.Contains("[ad]", Run("call GameController.ShowAd"));

        var screen = Run("call WindowsManager.GoToScene Main Mission");
        // The ad may log on loading the mission scene or a moment later, so both outputs are
        // searched.
        Assert.Contains("[ad]", screen + Run("wait 0.1"));
        Assert.True(TestHost.IsShown("MissionStage"));
        screen = Run("call GameController.Next");
        Assert.Contains("Amplitude: mission_next", screen);
        Assert.Contains("UnityAnalytics: mission_next", screen);
    }

    [Fact]
    public void NotificationsReachThePlugin()
    {
        TestHost.Start();
        LocalNotification.SendNotification(1, 120, "Title", "Text", new Color32(255, 128, 0, 255));
        // The plugin call gets 120 s as 120000 ms. The RGB of the color is packed as 255*65536 +
        // 128*256 + 0 = 16744448.
        Assert.Contains("SetNotification(1, 120000, \"Title\", \"Text\", \"Text\", 1, 1, 1, 16744448, 0,", Run("wait 0.02"));
        LocalNotification.CancelAllNotifications();
        Assert.Contains("CancelAll()", Run("wait 0.02"));
    }
}
