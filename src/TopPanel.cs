using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Balances bar of the fight: money and medals. Show(seconds) hides again after that long,
/// Show() stays until Hide.
/// </summary>
public class TopPanel : MonoBehaviour {
    private static TopPanel _instance;

    public GameObject Panel;
    public Text MoneyText;
    public Text PremiumText;

    void Awake() {
        _instance = this;
        Panel.SetActive(false);
    }

    public static void Show(float seconds = 0) {
        _instance.CancelInvoke();
        _instance.Panel.SetActive(true);
        _instance.Update();
        if (seconds > 0)
            _instance.Invoke("HidePanel", seconds);
    }

    public static void Hide() {
        _instance.HidePanel();
    }

    void HidePanel() {
        CancelInvoke();
        Panel.SetActive(false);
    }

    void Update() {
        MoneyText.text = SFun.PriceFormat((int) PlayerInfo.Get(PlayerInfo.Param.Money));
        PremiumText.text = SFun.PriceFormat((int) PlayerInfo.Get(PlayerInfo.Param.PremiumMoney));
    }
}
