/*
 * Holds the hangar upgrade table, where each row ties one PlayerInfo.Param and level to a price, a
 * stat value, a buy icon and a premium flag. The player's current level for a param is read from
 * PlayerPrefs. Every lookup scans the table for the row whose param and level both match, then
 * returns one field from that row. So the price, value and button text shown for a param all come
 * from the same row: the one for the level the player has reached.
 */
using UnityEngine;
using Dordevel;

public class HangarPrefs{

	public class Pref
	{
		public int id;
		public string name;
		public PlayerInfo.Param currentPref;
		public int price;
		public int level;
		public float value;
		public string priceText;
		public string progressMaxText;
		public string buyText;
		public Sprite buyImg;
		public bool premium;

		public Pref(int id, PlayerInfo.Param param, int level, string sprite, int price, float value, bool premium)
		{
			// The localized name key is "hangar_pref" plus id, and an empty sprite name leaves
			// buyImg null, as in the level-5 rows.
			this.name = Localizator.s("hangar_pref" + id);
			this.currentPref = param;
			this.price = price;
			this.level = level;
			this.priceText = SFun.SetPrice(price);
			this.progressMaxText = Localizator.s("hangar_pref_max");

			if (!sprite.Equals (string.Empty))
				this.buyImg = Resources.Load<Sprite>("UI/Shop/" + sprite);
			
			this.buyText = Localizator.s("buy");
			this.premium = premium;
			this.value = value;
		}
	}

	/// <summary>
	/// Levels 0 to 2 use the money sprite, levels 3 and 4 use the medal sprite with premium set,
	/// and level 5 has price 0 and no icon; SpecialReload has only a level-0 row.
	/// </summary>
	public static Pref[] items = new Pref[]
	{ 	new Pref(1, PlayerInfo.Param.Speed, 0, "money_01", 2500, 700f, false),
		new Pref(2, PlayerInfo.Param.Health, 0, "money_01", 2500, 50f, false),
		new Pref(3, PlayerInfo.Param.Reload, 0, "money_01", 2500, 0.2f, false),
		new Pref(4, PlayerInfo.Param.Fuel, 0, "money_01", 2500, 300f, false),

		new Pref(5, PlayerInfo.Param.Speed, 1, "money_01", 4500, 800f, false),
		new Pref(6, PlayerInfo.Param.Health, 1, "money_01", 4500, 60f, false),
		new Pref(7, PlayerInfo.Param.Reload, 1, "money_01", 4000, 0.18f, false),
		new Pref(8, PlayerInfo.Param.Fuel, 1, "money_01", 4000, 350f, false),

		new Pref(9, PlayerInfo.Param.Speed, 2, "money_01", 7500, 800f, false),
		new Pref(10, PlayerInfo.Param.Health, 2, "money_01", 7500, 70f, false),
		new Pref(11, PlayerInfo.Param.Reload, 2, "money_01", 6000, 0.16f, false),
		new Pref(12, PlayerInfo.Param.Fuel, 2, "money_01", 6000, 400f, false),

		new Pref(13, PlayerInfo.Param.Speed, 3, "medal_01", 450, 900f, true),
		new Pref(14, PlayerInfo.Param.Health, 3, "medal_01", 450, 80f, true),
		new Pref(15, PlayerInfo.Param.Reload, 3, "medal_01", 350, 0.13f, true),
		new Pref(16, PlayerInfo.Param.Fuel, 3, "medal_01", 350, 450f, true),

		new Pref(17, PlayerInfo.Param.Speed, 4, "medal_01", 850, 900f, true),
		new Pref(18, PlayerInfo.Param.Health, 4, "medal_01", 850, 90f, true),
		new Pref(19, PlayerInfo.Param.Reload, 4, "medal_01", 650, 0.12f, true),
		new Pref(20, PlayerInfo.Param.Fuel, 4, "medal_01", 650, 500f, true),

		new Pref(21, PlayerInfo.Param.Speed, 5, string.Empty, 0, 1000f, false),
		new Pref(22, PlayerInfo.Param.Health, 5, string.Empty, 0, 100f, false),
		new Pref(23, PlayerInfo.Param.Reload, 5, string.Empty, 0, 0.1f, false),
		new Pref(24, PlayerInfo.Param.Fuel, 5, string.Empty, 0, 550f, false),

		new Pref(25, PlayerInfo.Param.SpecialReload, 0, string.Empty, 0, 1f, false),
	};

	public static string GetName(int i) { return items[i].name; }

	/// <summary>
	/// Example: Reload at saved level 2 matches id 11 and returns 6000, while a level with no row,
	/// such as 6, falls through to 0.
	/// </summary>
	public static int GetPrice(PlayerInfo.Param param) 
	{
		int level = GetProgress (param);

		for (int i = 0; i < items.Length; i++) 
		{
			if (param == items [i].currentPref 
				&& level == items [i].level
			   )
				return items [i].price;
		}

		return 0;
	}

	public static string GetPriceText(PlayerInfo.Param param)
	{
		int level = GetProgress (param);


		for (int i = 0; i < items.Length; i++) 
		{
			if (param == items [i].currentPref 
				&& level == items [i].level
			   )
				return items [i].priceText;
		}

		return string.Empty;
	}

	/// <summary>
	/// Reads the saved float with a default of 0, so an untouched param counts as level 0, and any
	/// fraction is truncated.
	/// </summary>
	public static int GetProgress(PlayerInfo.Param param) { return (int)PlayerInfo.Get (param, false); }

	/// <summary>
	/// Returns the highest level in the table for param: 5 for Speed, Health, Reload and Fuel, and
	/// 0 for SpecialReload and for params with no rows.
	/// </summary>
	public static int GetMaxProgress(PlayerInfo.Param param) 
	{
		int level = 0;

		for (int i = 0; i < items.Length; i++) 
		{
			if (param == items [i].currentPref && level < items [i].level)
				level = items [i].level;
		}

		return level;
	}

	public static string GetMaxProgressText(PlayerInfo.Param param) 
	{
		int level = GetProgress (param);

		for (int i = 0; i < items.Length; i++) 
		{
			if (param == items [i].currentPref && level == items [i].level)
				return items [i].progressMaxText;
		}

		return string.Empty;
	}

	public static Sprite GetMoneySprite(PlayerInfo.Param param) 
	{
		int level = GetProgress (param);

		for (int i = 0; i < items.Length; i++) 
		{
			if (param == items [i].currentPref && level == items [i].level)
				return items [i].buyImg;
		}

		return null;
	}

	public static string GetBuyText(PlayerInfo.Param param)
	{
		int level = GetProgress (param);

		for (int i = 0; i < items.Length; i++) 
		{
			if (param == items [i].currentPref && level == items [i].level)
				return items [i].buyText;
		}

		return string.Empty;
	}

	/// <summary>
	/// The premium rows are levels 3 and 4, and a level with no matching row reports false.
	/// </summary>
	public static bool isPremium(PlayerInfo.Param param)
	{
		int level = GetProgress (param);

		for (int i = 0; i < items.Length; i++) 
		{
			if (param == items [i].currentPref && level == items [i].level)
				return items [i].premium;
		}

		return false;
	}

	/// <summary>
	/// Returns the stat for the current level, for example 0.16 for Reload at level 2;
	/// PlayerInfo.GetDroneInfo builds the drone's stats from these values.
	/// </summary>
	public static float GetValue(PlayerInfo.Param param)
	{
		int level = GetProgress (param);

		for(int i = 0; i < items.Length; i++)
		{
			if(param == items[i].currentPref && level == items[i].level)
				return items[i].value;
		}

		return 0f;
	}
}
