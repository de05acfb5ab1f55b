/*
 * Static Show copies a PopupBuilder into the one popup and remembers it. Each input first checks
 * that its control is enabled in that builder. Finish then plays a click, forgets the builder,
 * hides the window and runs the matching action. Show must not be called before Awake has
 * registered the instance.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Dordevel;

/// <summary>
/// The message popup filled from a PopupBuilder. Press(0) and Press(1) are its buttons, Close the
/// cross, BackgroundClick a tap beside it; each hides the popup, then runs its action.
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

    public static void Show(PopupBuilder b) {
        var p = _instance;
        p._current = b;
        // A null title, text or button label shows as empty, and a null button label also hides
        // that button.
        p.Title.text = b.title ?? string.Empty;
        p.Text.text = b.text ?? string.Empty;
        p.FirstButton.SetActive(b.firstButton != null);
        p.FirstButtonText.text = b.firstButton ?? string.Empty;
        p.SecondButton.SetActive(b.secondButton != null);
        p.SecondButtonText.text = b.secondButton ?? string.Empty;
        p.CloseButton.SetActive(b.closeButton);
        p.AdsIcon.SetActive(b.adsIcon);
        p.Window.SetActive(true);
    }

    public void Press(int index) {
        if (_current == null)
            return;
        if (index == 0 && _current.firstButton != null)
            Finish(_current.onFirst);
        else if (index == 1 && _current.secondButton != null)
            Finish(_current.onSecond);
    }

    public void Close() {
        // The cross and the background tap both run onClose, each only when its builder flag
        // allows it.
        if (_current != null && _current.closeButton)
            Finish(_current.onClose);
    }

    public void BackgroundClick() {
        if (_current != null && _current.canBackgroundClose)
            Finish(_current.onClose);
    }

    void Finish(Action action) {
        SoundManager.Play("click");
        // Cleared before the action runs, so a second press does nothing and an action that calls
        // Show keeps its new builder.
        _current = null;
        Window.SetActive(false);
        if (action != null)
            action();
    }
}
