using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Dordevel;

/// <summary>
/// Weapon stage: one row per weapon of WeaponList that comes in packs, with the ammo owned, the
/// pack size and its price in money.
/// </summary>
public class StageWeaponController : StageWindow
{
	[System.Serializable]
	public class Row
	{
		public Text name;
		public Text ammo;
		public Text pack;
		public Text price;
		public Text buyText;
	}

	public Row[] rows;
	public HungarInventoryPanel inventory;

	private static Constants.Weapons GetRowWeapon(int i) { return (Constants.Weapons)(i + 1); }

	public override void Refresh()
	{
		for (int i = 0; i < rows.Length; i++)
		{
			Constants.Weapons w = GetRowWeapon(i);
			rows[i].name.text = WeaponList.GetName(w);
			rows[i].ammo.text = PlayerInfo.GetWeaponAmmo(w).ToString();
			rows[i].pack.text = "+" + WeaponList.GetCountInPack(w);
			rows[i].price.text = SFun.SetPrice(WeaponList.GetPrice(w));
			rows[i].buyText.text = Localizator.s("buy");
		}
	}

	/// <summary>
	/// Buys one pack of row i's weapon (row 0 is the first weapon after the machine gun).
	/// </summary>
	public void Buy(int i)
	{
		if (i < 0 || i >= rows.Length)
			return;

		Constants.Weapons w = GetRowWeapon(i);
		int price = WeaponList.GetPrice(w);
		int balance = (int)PlayerInfo.Get(PlayerInfo.Param.Money);
		SoundManager.Play("click");
		if (balance < price)
		{
			NoMoneyPopup.Show(PlayerInfo.Param.Money, price - balance, null);
			return;
		}

		PlayerInfo.Add(PlayerInfo.Param.Money, -price);
		PlayerInfo.SetWeaponAmmo(w, PlayerInfo.GetWeaponAmmo(w) + WeaponList.GetCountInPack(w));
		Analytics.LogEvent("weapon_buy", new Dictionary<string, object>() { { "Weapon", w.ToString() } });
		if (ShopWindow.instance != null)
			ShopWindow.instance.buyer.SetValues(true);
		Refresh();
		if (inventory != null)
			inventory.Refresh();
	}
}
