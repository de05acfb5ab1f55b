/*
 * Checks game rules by calling PlayerInfo, MissionList, GiftList, CardsList, BonusesManager and
 * FuelTimer directly after TestHost.Fresh, without going through the menus. OpenCard saves all
 * three parts of a card. ClaimedDaysAgo writes the gift counter and its last claim date in the
 * format GiftList reads. The fuel test builds a small scene by hand so FuelTimer runs under the
 * engine loop.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Param = PlayerInfo.Param;
using State = MissionList.MissionState;
using Bonus = BonusesManager.MissionBonus;

public class RuleTests
{
    /// <summary>
    /// Card parts are numbered 1 to 3. A card counts as opened only when all three are saved.
    /// </summary>
    static void OpenCard(int card)
    {
        for (int part = 1; part <= 3; part++)
            CardsList.SetCard(card, part);
    }

    [Fact]
    public void ReloadHealthAndTheirCardsScaleTheDroneButNotInTheTutorial()
    {
        TestHost.Fresh();
        PlayerInfo.Set(Param.Reload, 4);
        var di = PlayerInfo.GetDroneInfo();
        // Reload level 4 gives 0.12 for normal and 0.6 for special reload.
        Assert.Equal(0.12f, di.reload, 5);
        Assert.Equal(0.6f, di.specialReload, 4);

        OpenCard(1);
        OpenCard(3);
        di = PlayerInfo.GetDroneInfo();
        // Cards 1 and 3 halve both reload times and set health to 75.
        Assert.Equal(0.06f, di.reload, 5);
        Assert.Equal(0.3f, di.specialReload, 4);
        Assert.Equal(75f, di.health);

        OpenCard(2);
        // The tutorial drone ignores the reload level and the cards. Its reload of 0.14 comes from
        // neither 0.12 nor 0.06.
        di = PlayerInfo.GetDroneInfo(true);
        Assert.Equal(700f * 2.25f, di.speed, 3);
        Assert.Equal(50f, di.health);
        Assert.Equal(0.14f, di.reload, 5);
    }

    [Fact]
    public void LaterMissionsUnlockFromSavedCompletionsAndAnUnknownSceneCompletesNothing()
    {
        TestHost.Fresh();
        MissionList.SetComplete(Constants.missionScenes[3]);
        // An unknown scene name completes nothing. Only index 3 is completed, and it sets
        // LastComplete.
        MissionList.SetComplete("no such scene");
        Assert.Equal(3, MissionList.LastComplete);
        Assert.Single(MissionList.items, m => m.state == State.Completed);

        TestHost.Relaunch();
        MissionList.SetDefaults();
        // After a relaunch the saved completion reopens the missions before it and opens the
        // sixth, while the fifth stays locked.
        Assert.Equal(new[] { State.Open, State.Open, State.Open, State.Completed, State.Locked, State.Open },
            MissionList.items.Select(m => m.state));
    }

    static void ClaimedDaysAgo(double days, int gift)
    {
        PlayerPrefs.SetInt("gift", gift);
        // The date is saved as DateTime.ToBinary text, the same format the menu tests write.
        PlayerPrefs.SetString("gift_date", DateTime.Now.AddDays(-days).ToBinary().ToString());
    }

    [Fact]
    public void DailyGiftWaitsADayKeepsTheChainWithinTwoDaysEndsAtTheLastAndPaysMedals()
    {
        TestHost.Fresh();
        Assert.Equal(0, GiftList.GetGift());
        GiftList.items[0].SetGift();
        // A gift claimed just now gives -1 until a day passes. After 1.9 days the chain keeps its
        // position at 2.
        Assert.Equal(-1, GiftList.GetGift());
        ClaimedDaysAgo(1.9, 2);
        Assert.Equal(2, GiftList.GetGift());
        ClaimedDaysAgo(3, 5);
        // After three days with the counter at 5, no gift is offered.
        Assert.Equal(-1, GiftList.GetGift());

        GiftList.items[4].SetGift();
        // The fifth gift pays 1000 medals.
        Assert.Equal(1000f, PlayerInfo.Get(Param.PremiumMoney));
    }

    [Fact]
    public void CardPartsCountOnceAndACardOpensOnlyWithAllThree()
    {
        TestHost.Fresh();
        CardsList.SetCard(1, 1);
        CardsList.SetCard(1, 1);
        CardsList.SetCard(1, 2);
        // Repeating a part leaves the count at 2 for card 1. The card is not opened until its
        // third part is found.
        Assert.Equal(2, CardsList.GetCard(1, 1));
        Assert.Equal(2, CardsList.GetFoundCards());
        Assert.False(CardsList.IsCardOpened(1));

        for (int card = 1; card <= 7; card++)
            OpenCard(card);
        Assert.False(CardsList.IsAllCardOpened());
        OpenCard(8);
        // Eight cards of three parts make 24. All are opened only after card 8.
        Assert.Equal(24, CardsList.GetFoundCards());
        Assert.True(CardsList.IsAllCardOpened());
    }

    [Fact]
    public void BonusesCreditAtOnceAndTotalsNeverGoBelowZero()
    {
        TestHost.Fresh();
        PlayerInfo.Set(Param.Money, 100);
        var bonuses = new BonusesManager();
        bonuses.AddBonus(Bonus.ENEMY, new BonusesManager.BonusValue(50, 2));
        bonuses.AddBonus(Bonus.ENEMY, new BonusesManager.BonusValue(25));
        bonuses.AddBonus(Bonus.CIVILIANS, Param.Money, -30);
        // Each AddBonus credits at once: 100 + 50 + 25 - 30 = 145 money, plus 2 medals.
        Assert.Equal(145f, PlayerInfo.Get(Param.Money));
        Assert.Equal(2f, PlayerInfo.Get(Param.PremiumMoney));
        Assert.Equal(75, bonuses.GetBonus(Bonus.ENEMY).money);
        Assert.Equal(new[] { Bonus.ENEMY, Bonus.CIVILIANS }, bonuses.GetActiveBonuses().OrderBy(b => b));

        bonuses.AddBonuses();
        bonuses.AddBonuses();
        // The result sums the bonuses, 75 - 30 = 45. A second AddBonuses does not double it.
        Assert.Equal(45, bonuses.result);
        Assert.Equal(2, bonuses.resultPremium);

        var losses = new BonusesManager();
        losses.AddBonus(Bonus.CIVILIANS, Param.Money, -500);
        losses.AddBonuses();
        // A 500 loss takes the balance down to -355, while the reported result stops at 0.
        Assert.Equal(0, losses.result);
        Assert.Equal(-355f, PlayerInfo.Get(Param.Money));
    }

    [Fact]
    public void FuelTimeToFullCountsTheRunningMinuteThenWholeMinutes()
    {
        TestHost.Fresh();
        PlayerInfo.Set(Param.CurrentFuel, 100);
        // The timer is saved as DateTime.ToString text 150 seconds ago: two whole minutes refill
        // two units when the scene starts.
        PlayerPrefs.SetString("LastFuelTimer", DateTime.Now.AddSeconds(-150).ToString());
        SceneManager.RegisterBuilder("Fuel", _ =>
        {
            var timer = new GameObject("FuelTimer").AddComponent<FuelTimer>();
            timer.TimerText = new GameObject("FuelText").AddComponent<Text>();
        });
        SceneManager.LoadScene("Fuel");
        Engine.Step();
        Assert.Equal(102f, PlayerInfo.Get(Param.CurrentFuel));

        PlayerInfo.Set(Param.CurrentFuel, 118);
        Engine.Wait(29.5f);
        // Two units are missing: about 30 s left on the running minute plus one whole minute.
        Assert.Equal(30 + 60, FuelTimer.TimeToFull());
        Engine.Wait(30f);
        Assert.Equal(119f, PlayerInfo.Get(Param.CurrentFuel));
        Assert.Equal(60, FuelTimer.TimeToFull());
    }
}
