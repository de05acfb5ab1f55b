/*
 * Tracks mission rewards per category in regular and premium currency and credits each award to
 * the player's balance at once. Awards arrive through AddBonus during the mission and through
 * Calculate at its end. GetActiveBonuses lists the categories with a nonzero total. AddBonuses
 * sums every category into result and resultPremium, which stay zero until it runs.
 */
using System.Collections.Generic;
using Dordevel;

public class BonusesManager {
    public enum MissionBonus {
        TARGETDESTROYED,
        GOLDENWINGS,
        ENEMY,
        CIVILIANS
    }
    public class BonusValue {
        public long money;
        public long premium;
        public BonusValue(long money, long premium = 0) {
            this.money = money;
            this.premium = premium;
        }
    }

    private Dictionary<MissionBonus, BonusValue> bonuses;

    public long result { get; private set; }
    public long resultPremium { get; private set; }

    /// <summary>
    /// Three categories start at zero so they exist before any award; CIVILIANS is added only when
    /// first awarded.
    /// </summary>
    public BonusesManager() {
        bonuses = new Dictionary<MissionBonus, BonusValue>();
        bonuses.Add(MissionBonus.TARGETDESTROYED, new BonusValue(0, 0));
        bonuses.Add(MissionBonus.GOLDENWINGS, new BonusValue(0, 0));
        bonuses.Add(MissionBonus.ENEMY, new BonusValue(0, 0));
    }

    public void AddBonus(MissionBonus type, BonusValue val) {
        if (!bonuses.ContainsKey(type)) {
            bonuses.Add(type, new BonusValue(0,0));
        }
        bonuses[type].money += val.money;
        bonuses[type].premium += val.premium;

        // The category total and the player's balance change together, so each call pays out
        // immediately; AddBonuses later only reports the sum.
        PlayerInfo.Add(PlayerInfo.Param.Money, val.money);
        PlayerInfo.Add(PlayerInfo.Param.PremiumMoney, val.premium);
    }

    public void AddBonus(MissionBonus type, PlayerInfo.Param valType, long val) {
        if (!bonuses.ContainsKey(type)) {
            bonuses.Add(type, new BonusValue(0, 0));
        }
        if (valType == PlayerInfo.Param.Money) {
            bonuses[type].money += val;
        } else if (valType == PlayerInfo.Param.PremiumMoney) {
            bonuses[type].premium += val;
        }
        // Any parameter other than Money or PremiumMoney is still credited to the player but
        // recorded in no category.
        PlayerInfo.Add(valType, val);
    }

    public void Calculate() {
        // Tutorial missions get no ammo refund. Ammo slot i is cast to Constants.Weapons, so the
        // array order must match that enum.
        if (!WorldManager.isTutorial) {
            long boxBonus = 0;
            int[] ammo = WorldManager.instance.fightUI.GetAmmo();
            for (int i = 0; i < ammo.Length; i++) {
                int packSize = WeaponList.GetCountInPack((Constants.Weapons)i);
                int packPrice = WeaponList.GetPrice((Constants.Weapons)i);
                if (packSize > 0 && packPrice > 0 && ammo[i] > 0) {
                    // Leftover ammo is refunded as fractional packs at pack price. For example, 15
                    // rounds, pack size 10 and price 100 give 15 / 10 × 100 = 150, truncated
                    // toward zero.
                    boxBonus += (long)((float)ammo[i] / packSize * packPrice);
                }
            }
            AddBonus(MissionBonus.GOLDENWINGS, new BonusValue(boxBonus));
        }

        if (WorldManager.instance.GetDrone() != null) {
            // The premium reward is healthBonus scaled by the drone's health-to-max-health ratio,
            // then cut to a whole number.
            long goldenbonus = (long)((WorldManager.instance.GetDrone().GetParam(DroneParam.Health) / WorldManager.instance.GetDrone().GetParam(DroneParam.MaxHealth)) * WorldManager.instance.healthBonus);
            AddBonus(MissionBonus.GOLDENWINGS, new BonusValue(0, goldenbonus));
        }
    }

    /// <summary>
    /// An unknown category returns a new zero value that is not stored, so writes to it are lost.
    /// </summary>
    public BonusValue GetBonus(MissionBonus type) {
        if (bonuses.ContainsKey(type))
            return bonuses[type];
        return new BonusValue(0, 0);
    }

    public MissionBonus[] GetActiveBonuses() {
        List<MissionBonus> result = new List<MissionBonus>();
        foreach (KeyValuePair<MissionBonus, BonusValue> bonus in bonuses) {
            if (bonus.Value.money != 0 || bonus.Value.premium != 0)
                result.Add(bonus.Key);
        }
        return result.ToArray();
    }

    public void AddBonuses() {
        result = 0;
        resultPremium = 0;
        foreach (KeyValuePair<MissionBonus, BonusValue> bonus in bonuses) {
            if (bonus.Value.money != 0)
                result += bonus.Value.money;
            if (bonus.Value.premium != 0)
                resultPremium += bonus.Value.premium;
        }
        // Negative category totals can pull a sum below zero, so both sums are clamped and no
        // negative reward is reported.
        if (result < 0)
            result = 0;
        if (resultPremium < 0)
            resultPremium = 0;
    }

    public void SetUserBonuses() {
    }
}
