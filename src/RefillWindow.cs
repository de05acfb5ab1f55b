/*
 * A confirmation popup that asks the player to pay an amount of regular or premium currency. Show
 * stores the cost and callbacks, fills in the title, amount and icon, then activates the window.
 * Accept either runs the success callback and closes through Hide, which also runs the close
 * callback, or opens NoMoneyPopup with the shortfall and leaves the window open.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Dordevel;

public class RefillWindow : MonoBehaviour {
    Action _onClose;
    Action _onSucces;
    PlayerInfo.Param _paramType;
    int _paramValue;

    public Text Title;
    public Text Value;
    public Image Icon;
    public Sprite Money;
    public Sprite Premium;

    public void Hide() {
        gameObject.SetActive(false);
        if (_onClose != null)
            _onClose();
        SoundManager.Play("click");
    }

    public void Show(PlayerInfo.Param paramType, int paramValue, Action onSucces, Action onClose = null) {
		_paramType = paramType;
		_paramValue =  paramValue;
        _onSucces = onSucces;
        _onClose = onClose;

        Title.text = Localizator.s("refill_title");
        // Breaks the title after its first period; if the localized text has no period, IndexOf
        // returns -1 and the break goes before the text.
        Title.text = Title.text.Insert(Title.text.IndexOf(".") + 1, "\n");

        Value.text = _paramValue.ToString();
        // For any other parameter type the icon keeps whatever sprite the window showed last.
        switch (_paramType) {
            case PlayerInfo.Param.Money:
                Icon.sprite = Money;
                break;
            case PlayerInfo.Param.PremiumMoney:
                Icon.sprite = Premium;
                break;
            default:
                break;
        }

        gameObject.SetActive(true);
    }

    public void Accept() {
        // Accept only checks the balance and deducts nothing itself; any charge is left to the
        // success callback.
        if (PlayerInfo.Get(_paramType) >= _paramValue) {
            if (_onSucces != null)
                _onSucces();
            SoundManager.Play("tank_reload");
            Hide();
        } else {
            // The shortfall is the cost minus the balance. For example, a cost of 500 with 320 in
            // hand asks for 180.
            NoMoneyPopup.Show(_paramType, _paramValue - (int)PlayerInfo.Get(_paramType), null);
            SoundManager.Play("click");
        }
    }

}
