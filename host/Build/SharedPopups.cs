using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The popups of both scenes: settings/pause and no-money. Each controller sits on an active
/// "...Root" object and shows its "...Window"/"...Popup" panel child. Buttons are objects named
/// "...Button" with their label on themselves.
/// </summary>
public static class SharedPopups
{
    public static void Build(Transform canvas)
    {
        var pause = Popup<WindowPauseController>(canvas, "PauseRoot", "PauseWindow", out var p);
        pause.panel = p.gameObject;
        pause.title = Label(p, "PauseTitle", "");
        pause.inverseText = Label(p, "InverseButton", "");
        pause.inverseButton = pause.inverseText.gameObject;
        pause.hangarButton = Label(p, "PauseHangarButton", Localizator.s("return_hangar")).gameObject;
        Label(p, "PauseCloseButton", Localizator.s("button_ok"));

        var noMoney = Popup<NoMoneyPopup>(canvas, "NoMoneyRoot", "NoMoneyPopup", out var n);
        noMoney.panel = n.gameObject;
        Label(n, "NoMoneyTitle", Localizator.s("no_money_title"));
        noMoney.value = Label(n, "NoMoneyValue", "");
        noMoney.icon = Picture(n, "NoMoneyIcon");
        noMoney.money = Resources.Load<Sprite>("UI/Icons/money");
        noMoney.premium = Resources.Load<Sprite>("UI/Icons/medal");
        noMoney.fuel = Resources.Load<Sprite>("UI/Icons/fuel");
        noMoney.shopButton = Label(n, "NoMoneyShopButton", Localizator.s("to_shop")).gameObject;
        Label(n, "NoMoneyCloseButton", "X");
    }

    /// <summary>
    /// A popup's controller on an active root object, and its panel under it, hidden.
    /// </summary>
    internal static T Popup<T>(Transform canvas, string root, string panelName, out Transform panel) where T : Component
    {
        var go = Node(canvas, root);
        panel = Node(go.transform, panelName).transform;
        panel.gameObject.SetActive(false);
        return go.AddComponent<T>();
    }

    internal static GameObject Node(Transform parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }

    internal static Text Label(Transform parent, string name, string text)
    {
        var label = Node(parent, name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    internal static Image Picture(Transform parent, string name)
    {
        return Node(parent, name).AddComponent<Image>();
    }
}
