/*
 * Static ShowMoney, ShowPremium and ShowFuel open the registered shop on a page. Open sets the
 * MoneyList stage and fills one row per item from GetCountStart up to GetCountEnd, hiding spare
 * rows. Buy maps a row to an item on that stage and either shows a rewarded video or starts a
 * store purchase. Credit then adds the item's amount to the page's currency and refreshes the
 * buyer. The index and currency are captured when Buy starts, so switching pages while a purchase
 * is pending does not change what is credited.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Dordevel;
using Dordevel.Purchasing;

/// <summary>
/// The shop popup: one page of MoneyList rows for coins, medals or fuel. Video rows pay after the
/// video, the others go through the store and pay only on a paid answer.
/// </summary>
public class ShopWindow : MonoBehaviour
{
    public static ShopWindow instance;
    /// <summary>
    /// Index of the last credited item; it stays -1 until a credit happens.
    /// </summary>
    public static int lastBuyedItem = -1;

    public ShopBuyer buyer;
    public GameObject panel;
    public Text title;
    public GameObject[] rows;
    public Image[] images;
    public Image[] bestDeals;
    public Text[] counts;
    public Text[] cells;
    public Text[] prices;
    public Text[] buyTexts;

    void Awake()
    {
        instance = this;
    }

    public static void ShowMoney()
    {
        Show(Constants.ShopStages.Money);
    }

    public static void ShowPremium()
    {
        Show(Constants.ShopStages.Premium);
    }

    public static void ShowFuel()
    {
        Show(Constants.ShopStages.Fuel);
    }

    static void Show(Constants.ShopStages stage)
    {
        if (instance != null)
        {
            instance.Open(stage);
        }
    }

    /// <summary>
    /// Page tabs inside the shop: 0 coins, 1 medals, 2 fuel.
    /// </summary>
    public void ShowPage(int page)
    {
        SoundManager.Play("click");
        Open((Constants.ShopStages)page);
    }

    void Open(Constants.ShopStages stage)
    {
        MoneyList.SetStage(stage);
        // The title key is built from the stage name, so Fuel gives shop_fuel.
        title.text = Localizator.s("shop_" + stage.ToString().ToLower());
        int start = MoneyList.GetCountStart();
        int end = MoneyList.GetCountEnd();
        for (int r = 0; r < rows.Length; r++)
        {
            // Item index: if the stage runs from 4 up to 7, rows 0 to 2 show items 4 to 6 and the
            // other rows are hidden.
            int i = start + r;
            rows[r].SetActive(i < end);
            if (i >= end)
            {
                continue;
            }
            images[r].sprite = MoneyList.GetSprite(i);
            bestDeals[r].sprite = MoneyList.GetBestDeal(i);
            bestDeals[r].gameObject.SetActive(MoneyList.GetBestDeal(i) != null);
            counts[r].text = MoneyList.GetCountText(i);
            cells[r].text = MoneyList.GetCellText(i);
            prices[r].text = MoneyList.GetPriceText(i);
            buyTexts[r].text = MoneyList.GetPriceTextBuy(i);
        }
        panel.SetActive(true);
        // Called with false on open and close, and with true only after a credit.
        buyer.SetValues(false);
    }

    /// <summary>
    /// Reads the global Constants.shopStage rather than a field of this window, so it follows
    /// whatever stage is current when Buy runs.
    /// </summary>
    static PlayerInfo.Param PageParam()
    {
        switch (Constants.shopStage)
        {
            case Constants.ShopStages.Premium:
                return PlayerInfo.Param.PremiumMoney;
            case Constants.ShopStages.Fuel:
                return PlayerInfo.Param.CurrentFuel;
            default:
                return PlayerInfo.Param.Money;
        }
    }

    /// <summary>
    /// row counts from the top of the open page.
    /// </summary>
    public void Buy(int row)
    {
        int i = MoneyList.GetCountStart() + row;
        // Rejects presses while the panel is hidden and rows past the page's items, such as row 3
        // when only three items exist.
        if (!panel.activeSelf || row < 0 || i >= MoneyList.GetCountEnd())
        {
            return;
        }
        SoundManager.Play("click");
        PlayerInfo.Param param = PageParam();
        if (MoneyList.isVideoShow(i))
        {
            // Credit happens only inside this callback, once the video call reports back.
            AdData.ShowVideoAd(i.ToString(), item => {
                Credit(i, param);
                Analytics.LogEvent("shop_video", new Dictionary<string, object>() { { "Item", i } });
            });
            return;
        }
        int id = MoneyList.GetId(i);
        Purchases.Buy(id, purchase => {
            // An unpaid result credits nothing and logs no transaction.
            if (!purchase.paid)
            {
                return;
            }
            Credit(i, param);
            // The no-ads row turns banners and interstitials off for good.
            if (i == 6)
            {
                AdData.AdReInit(false);
            }
            Analytics.Transaction(purchase.product.id, purchase.product.price, purchase.product.currency, purchase.receipt, purchase.signature);
        });
    }

    void Credit(int i, PlayerInfo.Param param)
    {
        PlayerInfo.Add(param, MoneyList.GetAdd(i));
        lastBuyedItem = i;
        buyer.SetValues(true);
    }

    public void Close()
    {
        SoundManager.Play("click");
        panel.SetActive(false);
        buyer.SetValues(false);
    }
}
