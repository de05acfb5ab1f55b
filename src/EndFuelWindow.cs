using UnityEngine;
using UnityEngine.UI;
using Dordevel;

/// <summary>
/// Shown when a mission can't start for lack of fuel: the time until the tank is full again and a
/// way to the fuel page of the shop.
/// </summary>
public class EndFuelWindow : MonoBehaviour
{
    static EndFuelWindow instance;

    public GameObject panel;
    public Text timeText;

    void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        if (instance != null)
        {
            instance.panel.SetActive(true);
            instance.Refresh();
        }
    }

    void Update()
    {
        if (panel.activeSelf)
        {
            Refresh();
        }
    }

    void Refresh()
    {
        int t = Mathf.Max(0, FuelTimer.TimeToFull());
        timeText.text = Localizator.s("fuel_full_in") + " " + string.Format("{0}:{1:00}:{2:00}", t / 3600, t / 60 % 60, t % 60);
    }

    public void OpenShop()
    {
        Close();
        ShopWindow.ShowFuel();
    }

    public void Close()
    {
        SoundManager.Play("click");
        panel.SetActive(false);
    }
}
