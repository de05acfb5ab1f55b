/*
 * Runs a five-step daily gift chain and works out from PlayerPrefs which step is due. Claiming a
 * Gift saves its id and the current time, then runs its reward callback, and GetGift turns those
 * two saved values into the next 0-based index.
 */
using UnityEngine;
using System;

public class GiftList{

	public class Gift
	{
		public int id;
		public Action callback;
		public int count;

		public Gift(int id, int count, Action callback = null)
		{
			this.id = id;
			this.callback = callback;
			this.count = count;
		}

		public void SetGift()
		{
			GiftList.SetGift(id);
			if (callback != null)
				callback ();
		}
	}

	/// <summary>
	/// Each callback reads its amount through GetAdd at its own 0-based position; the weapon gifts
	/// overwrite the stored ammo with that amount instead of adding to it.
	/// </summary>
	public static Gift[] items = new Gift[]
	{
		new Gift(1, 500, () => {PlayerInfo.Add(PlayerInfo.Param.Money, GetAdd(0));}), 
		new Gift(2, WeaponList.GetMenuCount(Constants.Weapons.Bomb), () => {PlayerInfo.SetWeaponAmmo(Constants.Weapons.Bomb, GetAdd(1));}), 
		new Gift(3,WeaponList.GetMenuCount(Constants.Weapons.RocketSimple), () => {PlayerInfo.SetWeaponAmmo(Constants.Weapons.RocketSimple, GetAdd(2));}),
		new Gift(4,WeaponList.GetMenuCount(Constants.Weapons.AirSupport), () => {PlayerInfo.SetWeaponAmmo(Constants.Weapons.AirSupport, GetAdd(3));}),
		new Gift(5, 1000, () => {PlayerInfo.Add(PlayerInfo.Param.PremiumMoney, GetAdd(4));}), 
	};

	public static int GetCount() { return items.Length; }
	public static int GetAdd(int i) { return items[i].count; }
	public static Action GetCallback(int id) { return items[id].callback; }

	/// <summary>
	/// Returns the 0-based index that matched, or 0 when no id matches, which is the same value a
	/// match at index 0 gives.
	/// </summary>
	public static int SetGift(int id)
	{
		int key = 0;

		for (int i = 0; i < GetCount (); i++) {
			if (id == items [i].id) {
				PlayerPrefs.SetInt ("gift", id);
				PlayerPrefs.SetString ("gift_date", System.DateTime.Now.ToBinary ().ToString ());

				key = i;
			}
		}

		return key;
	}

	/// <summary>
	/// Returns the 0-based index of the gift due now, or -1 when nothing is due. The day is
	/// recorded only when the gift is claimed.
	/// </summary>
	public static int GetGift()
	{
		int key = -1;

		// The saved value is the last claimed 1-based id, which is also the next gift's 0-based
		// index; once gift 5 is claimed, this returns -1 from then on.
		if (PlayerPrefs.GetInt ("gift") >= GetCount ())
			return key;

		if (PlayerPrefs.GetString ("gift_date").Equals (string.Empty))
			key = 0;
		else 
		{
			System.DateTime oldDate = System.DateTime.FromBinary (System.Convert.ToInt64 (PlayerPrefs.GetString ("gift_date")));
			// Days are truncated to whole numbers, so 1 means 24 to under 48 hours since the
			// claim, and 0 leaves the result at -1.
			int days = (int)System.DateTime.Now.Subtract (oldDate).TotalDays; 

			if (days == 1)
			{
				// Example: if gift id 2 was claimed yesterday, this gives 2 + 1 - 1 = 2, which is
				// gift id 3.
				key = PlayerPrefs.GetInt ("gift") + days - 1;
				Debug.Log (days);
			}
			else if (days > 1)
			{
				key = 0;
			}
		}

		return key;
	}
}
