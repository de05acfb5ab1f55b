using System;

/// <summary>
/// What a Popup shows: title, text, up to two buttons with their actions, the close cross, closing
/// by a tap beside it, and the video icon on the first button.
/// </summary>
public class PopupBuilder {
    internal string title, text, firstButton, secondButton;
    internal Action onFirst, onSecond, onClose;
    internal bool closeButton, canBackgroundClose, adsIcon;

    public static PopupBuilder Create() {
        return new PopupBuilder();
    }

    public PopupBuilder SetTitle(string title) {
        this.title = title;
        return this;
    }

    public PopupBuilder SetText(string text) {
        this.text = text;
        return this;
    }

    public PopupBuilder SetFirstButton(string label, Action onClick) {
        firstButton = label;
        onFirst = onClick;
        return this;
    }

    public PopupBuilder SetSecondButton(string label, Action onClick) {
        secondButton = label;
        onSecond = onClick;
        return this;
    }

    public PopupBuilder SetCloseButton(bool show, Action onClose) {
        closeButton = show;
        this.onClose = onClose;
        return this;
    }

    public PopupBuilder SetCanBackgroundClose(bool canClose) {
        canBackgroundClose = canClose;
        return this;
    }

    public PopupBuilder SetAdsIcon(bool show) {
        adsIcon = show;
        return this;
    }
}
