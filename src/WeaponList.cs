using UnityEngine;

/// <summary>
/// Weapon shop table, one row per Constants.Weapons value except None: the menu pack (price in
/// money and count), the in-flight refill (price in medals and count) and the count a gift gives.
/// </summary>
public class WeaponList {

	public class WeaponItem
	{
		public Constants.Weapons weapon;
		public int price;
		public int countInPack;
		public int flightPrice;
		public int flightCount;
		public int menuCount;

		public WeaponItem(Constants.Weapons weapon, int price, int countInPack, int flightPrice, int flightCount, int menuCount)
		{
			this.weapon = weapon;
			this.price = price;
			this.countInPack = countInPack;
			this.flightPrice = flightPrice;
			this.flightCount = flightCount;
			this.menuCount = menuCount;
		}
	}

	/// <summary>
	/// The machine gun has unlimited ammo, so it has no pack and no price.
	/// </summary>
	public static WeaponItem[] items = new WeaponItem[]
	{	//weapon, menu price, pack, flight price (medals), flight count, gift count
		new WeaponItem(Constants.Weapons.MachineGun, 0, 0, 0, 0, 0),
		new WeaponItem(Constants.Weapons.Explosive, 500, 100, 20, 50, 50),
		new WeaponItem(Constants.Weapons.RocketSimple, 600, 10, 25, 5, 5),
		new WeaponItem(Constants.Weapons.RocketAuto, 900, 10, 35, 5, 5),
		new WeaponItem(Constants.Weapons.Shotgun, 700, 20, 25, 10, 10),
		new WeaponItem(Constants.Weapons.Bomb, 800, 10, 30, 5, 5),
		new WeaponItem(Constants.Weapons.Electromagnet, 1000, 5, 40, 2, 2),
		new WeaponItem(Constants.Weapons.AirSupport, 1500, 3, 50, 1, 1),
	};

	private static WeaponItem Find(Constants.Weapons weapon)
	{
		for (int i = 0; i < items.Length; i++)
		{
			if (items[i].weapon == weapon)
				return items[i];
		}
		return null;
	}

	public static int GetPrice(Constants.Weapons weapon) { var w = Find(weapon); return w != null ? w.price : 0; }
	public static int GetCountInPack(Constants.Weapons weapon) { var w = Find(weapon); return w != null ? w.countInPack : 0; }
	public static int GetFlightPrice(Constants.Weapons weapon) { var w = Find(weapon); return w != null ? w.flightPrice : 0; }
	public static int GetFlightCount(Constants.Weapons weapon) { var w = Find(weapon); return w != null ? w.flightCount : 0; }
	public static int GetMenuCount(Constants.Weapons weapon) { var w = Find(weapon); return w != null ? w.menuCount : 0; }
	public static string GetName(Constants.Weapons weapon) { return Localizator.s("weapon_" + weapon.ToString().ToLower()); }
}
