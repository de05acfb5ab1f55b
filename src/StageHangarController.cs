using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Dordevel;

/// <summary>
/// Hangar stage: one row per upgradable Param with its level, the next price in money or medals
/// and the buy button, or the max text at the last level.
/// </summary>
public class StageHangarController : StageWindow
{
	[System.Serializable]
	public class Row
	{
		public Text name;
		public Text level;
		public Text value;
		public Text price;
		public Image currency;
		public Text buyText;
		public GameObject buyButton;
		public Text maxText;
	}

	private static readonly PlayerInfo.Param[] Params = { PlayerInfo.Param.Speed, PlayerInfo.Param.Health, PlayerInfo.Param.Reload, PlayerInfo.Param.Fuel };

	public Row[] rows;

	public override void Refresh()
	{
		for (int i = 0; i < rows.Length && i < Params.Length; i++)
		{
			PlayerInfo.Param param = Params[i];
			Row row = rows[i];
			int level = HangarPrefs.GetProgress(param);
			int max = HangarPrefs.GetMaxProgress(param);
			bool atMax = level >= max;

			row.name.text = HangarPrefs.items[i].name;
			row.level.text = level + "/" + max;
			if (row.value != null)
				row.value.text = HangarPrefs.GetValue(param).ToString();
			row.price.gameObject.SetActive(!atMax);
			row.currency.gameObject.SetActive(!atMax);
			row.buyButton.SetActive(!atMax);
			row.maxText.gameObject.SetActive(atMax);
			if (atMax)
			{
				row.maxText.text = HangarPrefs.GetMaxProgressText(param);
			}
			else
			{
				row.price.text = HangarPrefs.GetPriceText(param);
				row.currency.sprite = HangarPrefs.GetMoneySprite(param);
				row.buyText.text = HangarPrefs.GetBuyText(param);
			}
		}
	}

	/// <summary>
	/// Buys the next level of row i (0 Speed, 1 Health, 2 Reload, 3 Fuel). Short of the currency,
	/// the no-money popup shows the shortfall; at the max level nothing happens.
	/// </summary>
	public void Buy(int i)
	{
		if (i < 0 || i >= Params.Length)
			return;

		PlayerInfo.Param param = Params[i];
		int level = HangarPrefs.GetProgress(param);
		if (level >= HangarPrefs.GetMaxProgress(param))
			return;

		SoundManager.Play("click");
		int price = HangarPrefs.GetPrice(param);
		PlayerInfo.Param currency = HangarPrefs.isPremium(param) ? PlayerInfo.Param.PremiumMoney : PlayerInfo.Param.Money;
		int balance = (int)PlayerInfo.Get(currency);
		if (balance < price)
		{
			NoMoneyPopup.Show(currency, price - balance, null);
			return;
		}

		PlayerInfo.Add(currency, -price);
		PlayerInfo.Set(param, level + 1);
		Analytics.LogEvent("hangar_buy", new Dictionary<string, object>() { { "Param", param.ToString() }, { "Level", level + 1 } });
		if (ShopWindow.instance != null)
			ShopWindow.instance.buyer.SetValues(true);
		Refresh();
	}
}
