using System;
using UnityEngine;
using UnityEngine.UI;
using Dordevel;

/// <summary>
/// The message popup. Show fills it from a PopupBuilder; Press(0) and Press(1) are its first and
/// second buttons, Close the cross, BackgroundClick a tap beside it. Each hides the popup before
/// running its action, so an action may show the next popup.
/// </summary>
public class Popup : MonoBehaviour {
    private static Popup _instance;

    public GameObject Window;
    public Text Title;
    public Text Text;
    public GameObject FirstButton;
    public Text FirstButtonText;
    public GameObject SecondButton;
    public Text SecondButtonText;
    public GameObject CloseButton;
    public GameObject AdsIcon;

    private PopupBuilder _current;

    void Awake() {
        _instance = this;
        Window.SetActive(false);
    }

    void OnDestroy() {
        if (_instance == this)
            _instance = null;
    }

    public static void Show(PopupBuilder builder) {
        if (_instance == null || builder == null)
            return;
        _instance.Fill(builder);
    }

    void Fill(PopupBuilder builder) {
        _current = builder;
        Title.text = builder.title;
        Text.text = builder.text;
        FirstButton.SetActive(builder.firstButton != null);
        FirstButtonText.text = builder.firstButton ?? string.Empty;
        SecondButton.SetActive(builder.secondButton != null);
        SecondButtonText.text = builder.secondButton ?? string.Empty;
        CloseButton.SetActive(builder.closeButton);
        AdsIcon.SetActive(builder.adsIcon && builder.firstButton != null);
        Window.SetActive(true);
    }

    /// <summary>
    /// 0 is the first button, 1 the second; a button that is not shown does nothing.
    /// </summary>
    public void Press(int index) {
        if (_current == null)
            return;
        if (index == 0 && _current.firstButton != null)
            Finish(_current.onFirst);
        else if (index == 1 && _current.secondButton != null)
            Finish(_current.onSecond);
    }

    public void Close() {
        if (_current != null && _current.closeButton)
            Finish(_current.onClose);
    }

    public void BackgroundClick() {
        if (_current != null && _current.canBackgroundClose)
            Finish(_current.onClose);
    }

    void Finish(Action action) {
        SoundManager.Play("click");
        _current = null;
        Window.SetActive(false);
        if (action != null)
            action();
    }
}
