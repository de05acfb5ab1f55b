/*
 * Lists every shop cell for three tabs (money, premium and fuel) and picks the slice of the array
 * to show from Constants.shopStage. Each item carries display text and sprites. Rows with id -1
 * are video rewards, and any other id indexes Purchases.list for a store price.
 */
using UnityEngine;
using Dordevel;
using Dordevel.Purchasing;

public class MoneyList {

	public class MoneyItem
	{
		public int id = -1;
		public int count, price;
		public string cellText = string.Empty;
		public string countText;
		public string priceText;
		public string priceTextBuy;
		public Sprite image;
		public Sprite bestdeal;
		public bool showVideo;

		public MoneyItem(int id, string sprite, string bestdeal, int count, string priceTextBuy = "", bool showText = false, bool showVideo = false)
		{
			this.id = id;
			this.count = count;
			this.priceTextBuy = priceTextBuy;

			this.countText = SFun.PriceFormat (count);
			this.showVideo = showVideo;

			// showVideo is checked before showText: video rows get the free-video caption, the ADS
			// row replaces its count text with the no-ads text, and all other rows get no caption.
			if (showVideo) {
				this.cellText = Localizator.s ("video_getfree");
			} else if (showText) {
				this.cellText = string.Empty;
				this.countText = Localizator.s ("no_ads");
			}
			else {
				this.cellText = string.Empty;
			}
	
			this.image = Resources.Load<Sprite>("UI/Shop/" + sprite);

			// No best-deal badge is loaded for an empty name, so bestdeal stays null.
			if (!bestdeal.Equals (string.Empty))
				this.bestdeal = Resources.Load<Sprite>("UI/Shop/" + bestdeal);
		}
	}

	/// <summary>
	/// Order matters here: indices 0 to 5 are the money tab, 6 to 11 are the premium tab including
	/// the ADS row, and 12 to 16 are the fuel tab.
	/// </summary>
	public static MoneyItem[] items = new MoneyItem[]
	{
		new MoneyItem(-1, "money_01", string.Empty, 600, Localizator.s("video_show"), true, true), 
		new MoneyItem(4, "money_01", string.Empty, 50000, Localizator.s("buy"), false, false), 
		new MoneyItem(3, "money_02", string.Empty, 250000, Localizator.s("buy"), false, false), 
		new MoneyItem(2, "money_03", "ic_good", 500000, Localizator.s("buy"), false, false),
		new MoneyItem(1, "money_04", "ic_great", 1000000, Localizator.s("buy"), false, false),
		new MoneyItem(0, "money_05", "ic_best", 5000000, Localizator.s("buy"), false, false),
		new MoneyItem(5, "ADS", string.Empty, 0, Localizator.s("buy"), true, false),
		new MoneyItem(10, "medal_01", string.Empty, 250, Localizator.s("buy"), false, false), 
		new MoneyItem(9, "medal_02", string.Empty, 750, Localizator.s("buy"), false, false), 
		new MoneyItem(8, "medal_03", "ic_good", 1500, Localizator.s("buy"), false, false),
		new MoneyItem(7, "medal_04", "ic_great", 4000, Localizator.s("buy"), false, false), 
		new MoneyItem(6, "medal_05", "ic_best", 10000, Localizator.s("buy"), false, false),
		new MoneyItem(-1, "gas_01", string.Empty, 10, Localizator.s("video_show"), true, true),
		new MoneyItem(14, "gas_02", string.Empty, 20, Localizator.s("buy"), false, false), 
		new MoneyItem(13, "gas_03", "ic_good", 50, Localizator.s("buy"), false, false),
		new MoneyItem(12, "gas_04", "ic_great", 150, Localizator.s("buy"), false, false),
		new MoneyItem(11, "gas_05", "ic_best", 500, Localizator.s("buy"), false, false),
	};


	/// <summary>
	/// Gives the start of a half-open range [start, end) into items for the current tab, and an
	/// unlisted stage gives 0.
	/// </summary>
	public static int GetCountStart() 
	{
		switch (Constants.shopStage) {
		case Constants.ShopStages.Money:
			return 0;
		case Constants.ShopStages.Premium:
			return 6;
		case Constants.ShopStages.Fuel:
			return 12;
		default:
			return 0;
		}

	}
	/// <summary>
	/// Gives the end of that range: Fuel ends at 17, the array length, and an unlisted stage gives
	/// 0, so the range is empty.
	/// </summary>
	public static int GetCountEnd() 
	{
		switch (Constants.shopStage) {
		case Constants.ShopStages.Money:
			return 6;
		case Constants.ShopStages.Premium:
			return 12;
		case Constants.ShopStages.Fuel:
			return 17;
		default:
			return 0;
		}

	}

	public static int GetAdd(int i) { return items[i].count; }
	public static string GetCellText(int i) { return items[i].cellText; }
	public static string GetCountText(int i) { return items[i].countText; }
	public static int GetId(int i) { return items[i].id; }
	/// <summary>
	/// Fetches the store price string on each call and also stores it in priceText, while video
	/// rows with a negative id return empty.
	/// </summary>
	public static string GetPriceText(int i) 
	{ 
		if (items [i].id >= 0)
			return items [i].priceText = Purchases.list [GetId (i)].priceStr; 
		else
			return string.Empty;
	}
	public static string GetPriceTextBuy(int i) { return items[i].priceTextBuy; }
	public static Sprite GetSprite(int i) { return items[i].image; }
	public static Sprite GetBestDeal(int i) { return items[i].bestdeal; }
	public static bool isVideoShow(int i) { return items [i].showVideo; }

	public static void SetStage(Constants.ShopStages stage)
	{
		Constants.shopStage = stage;
	}
}
