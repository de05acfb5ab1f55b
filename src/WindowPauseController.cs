using System;
using UnityEngine;
using UnityEngine.UI;
using Dordevel;

/// <summary>
/// Settings in the menu (the "inverse" preference of the tilt control) and the pause window in a
/// fight, whose caller pauses the game and resumes it in onClose.
/// </summary>
public class WindowPauseController : MonoBehaviour
{
    static WindowPauseController instance;

    public GameObject panel;
    public Text title;
    public Text inverseText;
    public GameObject inverseButton;
    public GameObject hangarButton;

    Action _onClose;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// isMenu shows the settings; false shows the fight's pause with a way back to the hangar.
    /// </summary>
    public static void Show(Action onClose = null, bool isMenu = true)
    {
        if (instance == null)
        {
            return;
        }
        instance._onClose = onClose;
        instance.title.text = Localizator.s(isMenu ? "settings_title" : "pause_title");
        instance.inverseButton.SetActive(isMenu);
        instance.hangarButton.SetActive(!isMenu && WorldManager.instance != null);
        instance.RefreshInverse();
        instance.panel.SetActive(true);
    }

    /// <summary>
    /// AccelerometerControl flips its vertical axis when "inverse" holds 0, and reads 1 when unset.
    /// </summary>
    public static bool IsInverse()
    {
        return PlayerPrefs.GetInt("inverse", 1) == 0;
    }

    public void ToggleInverse()
    {
        SoundManager.Play("click");
        PlayerPrefs.SetInt("inverse", IsInverse() ? 1 : 0);
        RefreshInverse();
    }

    void RefreshInverse()
    {
        inverseText.text = Localizator.s(IsInverse() ? "inverse_on" : "inverse_off");
    }

    public void Close()
    {
        if (!panel.activeSelf)
        {
            return;
        }
        SoundManager.Play("click");
        panel.SetActive(false);
        Action onClose = _onClose;
        _onClose = null;
        if (onClose != null)
        {
            onClose();
        }
    }

    public void GoHangar()
    {
        if (!hangarButton.activeInHierarchy)
        {
            return;
        }
        Close();
        WorldManager.instance.GoHangar();
    }
}
