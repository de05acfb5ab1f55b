/*
 * Runs the shop, cards and settings windows through TestHost commands and checks balances, shown
 * texts and the objects the mission scenes create. Purchases.TestAnswerPaid switches purchases
 * between a paid answer and no credit. It is a static flag, so the test that sets it restores it
 * in a finally block. Two tests also load a mission scene with the engine stepped by hand, to
 * check that card progress and the inverse setting reach the fight.
 */
using System.Linq;
using CnControls;
using Dordevel.Purchasing;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using P = PlayerInfo.Param;

public class ShopTests
{
    static float Balance(P param) => PlayerInfo.Get(param);

    [Fact]
    public void ShopPagesVideoPaysPaidRowCreditsNothing()
    {
        TestHost.Start();
        var screen = TestHost.Run("call GameController.ShowShopMoney");
        Assert.True(TestHost.IsShown("ShopWindow"));
        Assert.Equal(Localizator.s("shop_money"), TestHost.Text("ShopTitle"));
        // Row 0 of the money page is a free video paying 600. The paid rows show the price string
        // of their Purchases entry.
        Assert.Equal("600", TestHost.Text("ShopRow0Count"));
        Assert.Equal(Localizator.s("video_getfree"), TestHost.Text("ShopRow0Cell"));
        Assert.Equal(Purchases.list[4].priceStr, TestHost.Text("ShopRow1Price"));
        Assert.Equal(Localizator.s("buy"), TestHost.Text("ShopRow1BuyButton"));

        screen = TestHost.Run("call ShopWindow.Buy 0");
        Assert.Contains("[ad] video", screen);
        // Watching the video raises 1000 to 1600, and the balance text updates at once.
        Assert.Equal(1600, Balance(P.Money));
        Assert.Equal("1 600", TestHost.Text("BalanceMoney"));

        screen = TestHost.Run("call ShopWindow.Buy 1");
        // Without a paid answer the billing request is logged, but nothing is credited.
        Assert.Contains("[billing]", screen);
        Assert.Equal(1600, Balance(P.Money));

        TestHost.Run("call ShopWindow.ShowPage 1");
        Assert.Equal(Localizator.s("no_ads"), TestHost.Text("ShopRow0Count"));
        Assert.Equal(Purchases.list[10].priceStr, TestHost.Text("ShopRow1Price"));
        TestHost.Run("call ShopWindow.Buy 1");
        Assert.Equal(0, Balance(P.PremiumMoney));

        TestHost.Run("call GameController.ShowShopFuel");
        Assert.Equal(Localizator.s("shop_fuel"), TestHost.Text("ShopTitle"));
        // The fuel page has fewer rows. Its first row adds 10 fuel even above the usual 120.
        Assert.False(TestHost.IsShown("ShopRow5"));
        TestHost.Run("call ShopWindow.Buy 0");
        Assert.Equal(130, Balance(P.CurrentFuel));

        TestHost.Run("call ShopWindow.Close");
        Assert.False(TestHost.IsShown("ShopWindow"));
    }

    [Fact]
    public void PaidAnswerCreditsTheRowAndNoAdsTurnsAdsOff()
    {
        TestHost.Start();
        // Every purchase in this block is answered as paid until the finally block switches it
        // back.
        Purchases.TestAnswerPaid = true;
        try
        {
            TestHost.Run("call GameController.ShowShopPremium");
            var screen = TestHost.Run("call ShopWindow.Buy 2");
            Assert.Contains("[billing] buy medals_750", screen);
            Assert.Contains("[analytics]", screen);
            Assert.Equal(750, Balance(P.PremiumMoney));
            // lastBuyedItem keeps the Purchases index: 8 for this medal row and 6 for the no-ads
            // row below.
            Assert.Equal(8, ShopWindow.lastBuyedItem);
            Assert.Equal("750", TestHost.Text("BalanceMedals"));

            Assert.True(AdData.IsEnabled);
            TestHost.Run("call ShopWindow.Buy 0");
            Assert.False(AdData.IsEnabled);
            // The no-ads purchase turns ads off at once and saves the AdOff flag.
            Assert.Equal(1, PlayerPrefs.GetInt("AdOff"));
            Assert.Equal(6, ShopWindow.lastBuyedItem);

            TestHost.Run("call ShopWindow.ShowPage 0");
            TestHost.Run("call ShopWindow.Buy 5");
            // Row 5 of the money page credits 5 000 000 on top of the starting 1000.
            Assert.Equal(5001000, Balance(P.Money));
        }
        finally
        {
            Purchases.TestAnswerPaid = false;
        }
    }

    [Fact]
    public void ACardPartPickedUpInAFightShowsInCardsAndAnOpenedCardRaisesSpeed()
    {
        TestHost.Start();
        float speed = PlayerInfo.GetDroneInfo().speed;
        TestHost.Run("call GameController.ShowCards");
        Assert.Equal(Localizator.s("cards_found") + " 0/24", TestHost.Text("CardsFound"));

        // currentScene is set before loading, so the fight uses mission index 1, where a card
        // pickup appears on the radar.
        Constants.currentScene = 1;
        SceneManager.LoadScene(Constants.missionScenes[1]);
        Engine.Step();
        Assert.True(TestHost.IsShown("RadarPoint CardPickup"));
        // After seven seconds the pickup has been collected. It shows as part 2 of card 2, and the
        // other parts stay "?".
        TestHost.Run("wait 7");
        Assert.False(TestHost.IsShown("CardPickup"));
        TestHost.Run("call FightUIController.GoHangar");
        TestHost.Run("call GameController.ShowCards");
        Assert.Equal(Localizator.s("cards_found") + " 1/24", TestHost.Text("CardsFound"));
        Assert.Equal("1/3", TestHost.Text("Card2State"));
        Assert.Equal(CardsList.GetCardName(1, 2), TestHost.Text("Card2Part2Name"));
        Assert.Equal("?", TestHost.Text("Card2Part1Name"));

        // Finding the other two parts opens card 2. The next fight logs the drone speed times 1.5.
        CardsList.SetCard(2, 1);
        CardsList.SetCard(2, 3);
        SceneManager.LoadScene(Constants.missionScenes[1]);
        Assert.Contains("Drone: speed=" + speed * 1.5f + ",", TestHost.Run("wait 0.02"));
    }

    [Fact]
    public void InverseIsStoredAndReadByTheTiltControl()
    {
        TestHost.Start();
        TestHost.Run("call GameController.ShowSettings");
        Assert.Equal(Localizator.s("settings_title"), TestHost.Text("PauseTitle"));
        Assert.Equal(Localizator.s("inverse_off"), TestHost.Text("InverseButton"));
        TestHost.Run("call WindowPauseController.ToggleInverse");
        Assert.Equal(Localizator.s("inverse_on"), TestHost.Text("InverseButton"));
        // Toggling stores 0 under "inverse", where the default read is 1. In a fight every tilt
        // control then reads -1.
        Assert.Equal(0, PlayerPrefs.GetInt("inverse", 1));
        TestHost.Run("call WindowPauseController.Close");
        Assert.False(TestHost.IsShown("PauseWindow"));

        SceneManager.LoadScene(Constants.missionScenes[0]);
        Engine.Step();
        var tilt = Object.FindObjectsOfType<AccelerometerControl>();
        Assert.NotEmpty(tilt);
        Assert.All(tilt, t => Assert.Equal(-1, t.inverse));

        TestHost.Run("call FightUIController.ShowPause");
        Assert.Equal(Localizator.s("pause_title"), TestHost.Text("PauseTitle"));
        // Pause stops game time at 0, and closing the window restores it to 1.
        Assert.Equal(0f, Time.timeScale);
        TestHost.Run("call WindowPauseController.Close");
        Assert.Equal(1f, Time.timeScale);
    }
}
