using UnityEngine;
using UnityEngine.UI;
using Dordevel;

/// <summary>
/// The balance bar of the menu: money, medals and fuel as PlayerInfo holds them.
/// </summary>
public class ShopBuyer : MonoBehaviour
{
    public Text money;
    public Text premium;
    public Text fuel;

    void Start()
    {
        foreach (var timer in FindObjectsOfType<FuelTimer>())
        {
            timer.OnValueChange += () => SetValues(false);
        }
        SetValues(false);
    }

    public void SetValues(bool bought)
    {
        money.text = SFun.PriceFormat((int)PlayerInfo.Get(PlayerInfo.Param.Money));
        premium.text = SFun.PriceFormat((int)PlayerInfo.Get(PlayerInfo.Param.PremiumMoney));
        fuel.text = (int)PlayerInfo.Get(PlayerInfo.Param.CurrentFuel) + "/" + (int)FuelTimer.MAXFUEL;
        if (bought)
        {
            SoundManager.Play("buy");
        }
    }
}
