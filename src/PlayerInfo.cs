/*
 * Wraps PlayerPrefs so that every saved value, counts included, is stored as a float. It also
 * builds the drone's stats from hangar upgrade values and completed card sets.
 */
using UnityEngine;
using System;
using System.Linq;

public class PlayerInfo 
{
	public enum Param
	{
		Speed, 
		Health, 
		Fuel,
		CurrentFuel,
		SpecialReload, 
		Reload,
		Money, 
		PremiumMoney, 
		DestroyedTotal, 
		None
	}

	public static float Get(Param key, bool firstTime = false) { return Get(key.ToString(), firstTime); }

	public static int GetWeaponAmmo(Constants.Weapons key, bool firstTime = false) { return (int)Get("ammo_" + key.ToString(), firstTime); }
	public static void SetWeaponAmmo(Constants.Weapons key, int val) { PlayerPrefs.SetFloat("ammo_" + key.ToString(), val); }

	/// <summary>
	/// With firstTime, a missing key reads as -1 instead of 0, so an absent key can be told apart
	/// from a saved 0.
	/// </summary>
	public static float Get(string k, bool firstTime = false) { if (firstTime) return PlayerPrefs.GetFloat (k, -1); return PlayerPrefs.GetFloat(k, 0); }
	public static void Set(string key, float value) { PlayerPrefs.SetFloat(key, value); }
	public static void Set(Param key, float value) { PlayerPrefs.SetFloat(key.ToString(), value); }

	public static void Add(Param key, float value) { Set(key, Get(key) + value); }
	public static void Deduct(Param key, float value) { Set(key, Get(key) - value); }

	private static DroneInfo di;
	/// <summary>
	/// Returns one shared DroneInfo that is recomputed on every call; for example, speed at level 0
	/// is 700 × 2.25 = 1575, or 700 × 3.375 = 2362.5 once card set 2 is complete.
	/// </summary>
	public static DroneInfo GetDroneInfo(bool isTutorial = false)
	{
		if (di == null)
			di = new DroneInfo ();
		
		if (CardsList.IsCardOpened (2) && !isTutorial)
			di.speed = HangarPrefs.GetValue (Param.Speed) * 1.5f * 1.5f * 1.5f;
		else
			di.speed = HangarPrefs.GetValue (Param.Speed) * 1.5f * 1.5f;
		
		if (CardsList.IsCardOpened (1) && !isTutorial)
			di.reload = HangarPrefs.GetValue (Param.Reload) / 2f;
		else
			di.reload = HangarPrefs.GetValue (Param.Reload);
		
		// Scales SpecialReload by reload divided by the level-0 Reload value of 0.2; with set 1
		// complete, reload is 0.1, giving 1 × 0.1 / 0.2 = 0.5. This runs before the tutorial
		// override of reload.
		di.specialReload = HangarPrefs.GetValue (Param.SpecialReload) * di.reload / HangarPrefs.items.First (x => x.currentPref == PlayerInfo.Param.Reload && x.level == 0).value;

		if (CardsList.IsCardOpened (3) && !isTutorial)
			di.health = HangarPrefs.GetValue (Param.Health) * 1.5f;
		else
			di.health = HangarPrefs.GetValue (Param.Health);
		
		di.fuel = HangarPrefs.GetValue (Param.Fuel);
		
		if (isTutorial)
			di.reload = 0.14f;

		Debug.Log ("Drone: speed=" + di.speed + ", health=" + di.health + ", fuel=" + di.fuel + ", reload=" + di.reload);

		return di;
	}

	static Action callback = null;

	public static void SetDefaults()
	{
		// Runs only while firststart is absent: all prefs are wiped before the starting balances
		// are written, and firststart is saved last so later calls skip this block.
		if (Get ("firststart", true) < 0) 
		{
			PlayerPrefs.DeleteAll ();

			Set (PlayerInfo.Param.Money, 1000);
			Set (PlayerInfo.Param.PremiumMoney, 0);
			Set (PlayerInfo.Param.CurrentFuel, FuelTimer.MAXFUEL);

			Set ("firststart", 0);
		}
	}

	public static void ResetAmmo()
	{
		// Casts each position to Constants.Weapons, so every weapon is covered only when the enum
		// values run from 0 without gaps.
		for(int i = 0; i < System.Enum.GetNames(typeof(Constants.Weapons)).Length; i++)
			SetWeaponAmmo ((Constants.Weapons)i, 0);
	}
}
