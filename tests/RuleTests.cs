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
    static readonly Param[] upgrades = { Param.Speed, Param.Health, Param.Reload, Param.Fuel };

    static void OpenCard(int card, int parts = 3)
    {
        for (int part = 1; part <= parts; part++)
            CardsList.SetCard(card, part);
    }

    [Fact]
    public void FirstLaunchSeedsTheBalancesOnceAndWipesStalePrefs()
    {
        TestHost.Fresh();
        PlayerPrefs.SetFloat("ammo_Bomb", 7);
        PlayerInfo.SetDefaults();
        Assert.Equal(1000f, PlayerInfo.Get(Param.Money));
        Assert.Equal(0f, PlayerInfo.Get(Param.PremiumMoney));
        Assert.Equal(120f, PlayerInfo.Get(Param.CurrentFuel));
        Assert.False(PlayerPrefs.HasKey("ammo_Bomb"));

        PlayerInfo.Set(Param.Money, 5);
        PlayerInfo.SetDefaults();
        Assert.Equal(5f, PlayerInfo.Get(Param.Money));
    }

    [Fact]
    public void DroneStatsFollowTheHangarLevels()
    {
        TestHost.Fresh();
        var di = PlayerInfo.GetDroneInfo();
        Assert.Equal(700f * 2.25f, di.speed, 3);
        Assert.Equal(50f, di.health);
        Assert.Equal(300f, di.fuel);
        Assert.Equal(0.2f, di.reload, 5);
        Assert.Equal(1f, di.specialReload, 5);

        PlayerInfo.Set(Param.Speed, 5);
        PlayerInfo.Set(Param.Health, 3);
        PlayerInfo.Set(Param.Reload, 4);
        PlayerInfo.Set(Param.Fuel, 2);
        di = PlayerInfo.GetDroneInfo();
        Assert.Equal(1000f * 2.25f, di.speed, 3);
        Assert.Equal(80f, di.health);
        Assert.Equal(400f, di.fuel);
        Assert.Equal(0.12f, di.reload, 5);
        Assert.Equal(0.6f, di.specialReload, 4);
    }

    [Fact]
    public void OpenedCardsBoostTheDroneOutsideTheTutorialOnly()
    {
        TestHost.Fresh();
        OpenCard(1);
        OpenCard(2, 2);
        OpenCard(3);
        var di = PlayerInfo.GetDroneInfo();
        Assert.Equal(700f * 2.25f, di.speed, 3);
        Assert.Equal(0.1f, di.reload, 5);
        Assert.Equal(0.5f, di.specialReload, 4);
        Assert.Equal(75f, di.health);

        CardsList.SetCard(2, 3);
        Assert.Equal(700f * 2.25f * 1.5f, PlayerInfo.GetDroneInfo().speed, 2);

        di = PlayerInfo.GetDroneInfo(true);
        Assert.Equal(700f * 2.25f, di.speed, 3);
        Assert.Equal(50f, di.health);
        Assert.Equal(0.14f, di.reload, 5);
        Assert.Equal(1f, di.specialReload, 4);
    }

    [Fact]
    public void HangarTableHasOneRowPerLevelWithMedalPricesAtLevelsThreeAndFour()
    {
        TestHost.Fresh();
        Assert.All(HangarPrefs.items.GroupBy(p => (p.currentPref, p.level)), g => Assert.Single(g));
        foreach (var param in upgrades)
        {
            Assert.Equal(5, HangarPrefs.GetMaxProgress(param));
            var rows = HangarPrefs.items.Where(p => p.currentPref == param).OrderBy(p => p.level).ToList();
            Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, rows.Select(p => p.level));
            Assert.Equal(new[] { false, false, false, true, true, false }, rows.Select(p => p.premium));
            Assert.Equal(0, rows[5].price);
            Assert.All(rows.Take(5), p => Assert.True(p.price > 0));
        }
        Assert.Equal(0, HangarPrefs.GetMaxProgress(Param.SpecialReload));
    }

    [Fact]
    public void HangarLookupsReadTheSavedLevel()
    {
        TestHost.Fresh();
        Assert.Equal(0, HangarPrefs.GetProgress(Param.Speed));
        Assert.Equal(2500, HangarPrefs.GetPrice(Param.Speed));
        Assert.False(HangarPrefs.isPremium(Param.Speed));
        Assert.Equal(700f, HangarPrefs.GetValue(Param.Speed));

        PlayerInfo.Set(Param.Reload, 3);
        Assert.Equal(350, HangarPrefs.GetPrice(Param.Reload));
        Assert.True(HangarPrefs.isPremium(Param.Reload));
        Assert.Equal(0.13f, HangarPrefs.GetValue(Param.Reload));
        Assert.Equal(2500, HangarPrefs.GetPrice(Param.Speed));

        PlayerInfo.Set(Param.Reload, 5);
        Assert.Equal(0, HangarPrefs.GetPrice(Param.Reload));
        Assert.Equal(0.1f, HangarPrefs.GetValue(Param.Reload));
        PlayerInfo.Set(Param.Reload, 6);
        Assert.Equal(0f, HangarPrefs.GetValue(Param.Reload));
    }

    [Fact]
    public void MissionsUnlockAlongTheChainFromSavedCompletions()
    {
        TestHost.Fresh();
        Assert.Equal(6, MissionList.GetCount());
        Assert.Equal(Constants.missionScenes.Length, MissionList.GetCount());
        MissionList.SetDefaults();
        Assert.Equal(new[] { State.Open, State.Open, State.Open, State.Locked, State.Locked, State.Locked },
            MissionList.items.Select(m => m.state));

        PlayerInfo.Set(Constants.missionScenes[2], 1);
        MissionList.SetDefaults();
        Assert.Equal(new[] { State.Open, State.Open, State.Completed, State.Open, State.Open, State.Locked },
            MissionList.items.Select(m => m.state));

        PlayerInfo.Set(Constants.missionScenes[4], 1);
        TestHost.Relaunch();
        MissionList.SetDefaults();
        Assert.Equal(new[] { State.Open, State.Open, State.Completed, State.Open, State.Completed, State.Open },
            MissionList.items.Select(m => m.state));
    }

    [Fact]
    public void CompletingAMissionByItsSceneNameIsSavedAndSurvivesARelaunch()
    {
        TestHost.Fresh();
        MissionList.SetComplete(Constants.missionScenes[2]);
        Assert.Equal(State.Completed, MissionList.GetState(2));
        Assert.Equal(1f, PlayerInfo.Get(Constants.missionScenes[2]));
        Assert.Equal(2, MissionList.LastComplete);

        MissionList.SetComplete("no such scene");
        Assert.Equal(2, MissionList.LastComplete);
        Assert.Single(MissionList.items, m => m.state == State.Completed);

        TestHost.Relaunch();
        MissionList.SetDefaults();
        Assert.Equal(State.Completed, MissionList.GetState(2));
        Assert.Equal(State.Open, MissionList.GetState(3));
        Assert.Equal(State.Open, MissionList.GetState(4));
    }

    static void ClaimedDaysAgo(double days, int gift)
    {
        PlayerPrefs.SetInt("gift", gift);
        PlayerPrefs.SetString("gift_date", DateTime.Now.AddDays(-days).ToBinary().ToString());
    }

    [Fact]
    public void DailyGiftGoesOnNextDayRestartsAfterAGapAndEnds()
    {
        TestHost.Fresh();
        Assert.Equal(0, GiftList.GetGift());
        Assert.Equal(1, PlayerPrefs.GetInt("gift"));
        Assert.Equal(-1, GiftList.GetGift());

        ClaimedDaysAgo(1.1, 1);
        Assert.Equal(1, GiftList.GetGift());
        Assert.Equal(2, PlayerPrefs.GetInt("gift"));

        ClaimedDaysAgo(1.9, 2);
        Assert.Equal(2, GiftList.GetGift());

        ClaimedDaysAgo(2.1, 3);
        Assert.Equal(0, GiftList.GetGift());
        Assert.Equal(1, PlayerPrefs.GetInt("gift"));

        ClaimedDaysAgo(1.1, 4);
        Assert.Equal(4, GiftList.GetGift());
        ClaimedDaysAgo(1.1, 5);
        Assert.Equal(-1, GiftList.GetGift());
        ClaimedDaysAgo(3, 5);
        Assert.Equal(-1, GiftList.GetGift());
    }

    [Fact]
    public void GiftsPayTheirCounts()
    {
        TestHost.Fresh();
        GiftList.items[0].SetGift();
        GiftList.items[4].SetGift();
        Assert.Equal(500f, PlayerInfo.Get(Param.Money));
        Assert.Equal(1000f, PlayerInfo.Get(Param.PremiumMoney));
        GiftList.items[1].SetGift();
        Assert.Equal(GiftList.GetAdd(1), PlayerInfo.GetWeaponAmmo(Constants.Weapons.Bomb));
        Assert.True(GiftList.GetAdd(1) > 0);
    }

    [Fact]
    public void CardPartsCountOnceAndACardOpensWithAllThree()
    {
        TestHost.Fresh();
        Assert.Equal(8, CardsList.GetCount());
        Assert.Equal(0, CardsList.GetFoundCards());
        CardsList.SetCard(1, 1);
        CardsList.SetCard(1, 1);
        CardsList.SetCard(1, 2);
        Assert.Equal(2, CardsList.GetCard(1, 1));
        Assert.Equal(2, CardsList.GetFoundCards());
        Assert.False(CardsList.IsCardOpened(1));

        CardsList.SetCard(1, 3);
        Assert.True(CardsList.IsCardOpened(1));
        Assert.False(CardsList.IsCardOpened(2));
        Assert.False(CardsList.IsAllCardOpened());

        for (int card = 2; card <= 8; card++)
            OpenCard(card);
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
        Assert.Equal(145f, PlayerInfo.Get(Param.Money));
        Assert.Equal(2f, PlayerInfo.Get(Param.PremiumMoney));
        Assert.Equal(75, bonuses.GetBonus(Bonus.ENEMY).money);
        Assert.Equal(new[] { Bonus.ENEMY, Bonus.CIVILIANS }, bonuses.GetActiveBonuses().OrderBy(b => b));

        bonuses.AddBonuses();
        bonuses.AddBonuses();
        Assert.Equal(45, bonuses.result);
        Assert.Equal(2, bonuses.resultPremium);

        var losses = new BonusesManager();
        losses.AddBonus(Bonus.CIVILIANS, Param.Money, -500);
        losses.AddBonuses();
        Assert.Equal(0, losses.result);
        Assert.Equal(-355f, PlayerInfo.Get(Param.Money));
    }

    [Fact]
    public void FuelTimeToFullCountsTheRunningMinuteThenWholeMinutes()
    {
        TestHost.Fresh();
        PlayerInfo.Set(Param.CurrentFuel, 100);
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
        Assert.Equal(30 + 60, FuelTimer.TimeToFull());
        Engine.Wait(30f);
        Assert.Equal(119f, PlayerInfo.Get(Param.CurrentFuel));
        Assert.Equal(60, FuelTimer.TimeToFull());
    }
}
