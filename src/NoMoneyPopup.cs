/*
 * Static Show fills the one registered popup with the shortfall and a currency icon and remembers
 * the currency and callback. It hides the shop button when the scene has no ShopWindow. OpenShop
 * closes the popup first, so the callback runs, and then opens the shop page for the same
 * currency.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Dordevel;

/// <summary>
/// Says how much of a currency is missing and leads to the matching shop page where there is a
/// shop; the callback runs when the popup closes.
/// </summary>
public class NoMoneyPopup : MonoBehaviour
{
    static NoMoneyPopup instance;

    public GameObject panel;
    public Text value;
    public Image icon;
    public Sprite money;
    public Sprite premium;
    public Sprite fuel;
    public GameObject shopButton;

    /// <summary>
    /// Set only by Show; OpenShop reads it to pick the page, with Money as the fallback for any
    /// other currency.
    /// </summary>
    PlayerInfo.Param _currency;
    Action _callback;

    void Awake()
    {
        instance = this;
    }

    public static void Show(PlayerInfo.Param currency, int shortfall, Action callback)
    {
        if (instance == null)
        {
            return;
        }
        instance._currency = currency;
        instance._callback = callback;
        instance.value.text = SFun.PriceFormat(shortfall);
        switch (currency)
        {
            case PlayerInfo.Param.PremiumMoney:
                instance.icon.sprite = instance.premium;
                break;
            case PlayerInfo.Param.CurrentFuel:
                instance.icon.sprite = instance.fuel;
                break;
            default:
                instance.icon.sprite = instance.money;
                break;
        }
        instance.shopButton.SetActive(ShopWindow.instance != null);
        instance.panel.SetActive(true);
    }

    public void OpenShop()
    {
        // Ignores presses while hidden, which also keeps the callback from firing twice.
        if (!panel.activeSelf)
        {
            return;
        }
        Close();
        if (ShopWindow.instance == null)
        {
            return;
        }
        switch (_currency)
        {
            case PlayerInfo.Param.PremiumMoney:
                ShopWindow.ShowPremium();
                break;
            case PlayerInfo.Param.CurrentFuel:
                ShopWindow.ShowFuel();
                break;
            default:
                ShopWindow.ShowMoney();
                break;
        }
    }

    public void Close()
    {
        SoundManager.Play("click");
        panel.SetActive(false);
        // Copied and cleared before the call, so a callback that calls Show again keeps its new
        // callback instead of having it wiped.
        Action callback = _callback;
        _callback = null;
        if (callback != null)
        {
            callback();
        }
    }
}
