using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Balances bar at the top of the fight screen: money and medals. Show with seconds hides it again
/// after that long (game time); Show without them keeps it until Hide.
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

    void OnDestroy() {
        if (_instance == this)
            _instance = null;
    }

    public static void Show(float seconds = 0) {
        if (_instance == null)
            return;
        _instance.CancelInvoke("HidePanel");
        _instance.Panel.SetActive(true);
        _instance.Refresh();
        if (seconds > 0)
            _instance.Invoke("HidePanel", seconds);
    }

    public static void Hide() {
        if (_instance == null)
            return;
        _instance.HidePanel();
    }

    void HidePanel() {
        CancelInvoke("HidePanel");
        Panel.SetActive(false);
    }

    void Update() {
        if (Panel.activeSelf)
            Refresh();
    }

    void Refresh() {
        MoneyText.text = SFun.PriceFormat((int) PlayerInfo.Get(PlayerInfo.Param.Money));
        PremiumText.text = SFun.PriceFormat((int) PlayerInfo.Get(PlayerInfo.Param.PremiumMoney));
    }
}
