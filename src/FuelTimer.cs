/*
 * Refills fuel at 1 unit per minute up to 120, both while the game runs and for time spent away.
 * Start credits the whole minutes elapsed since the saved "LastFuelTimer" time, then ticks Check
 * once per second through Invoke. TimeToFull estimates the seconds left until fuel is full from
 * the live countdown.
 */
using UnityEngine;
using System;

public class FuelTimer : MonoBehaviour
{
    public const float MAXFUEL = 120.0f;

    private const float _FUELPERINTERVAL = 1.0f;
    private const int _FUELINTERVALSECONDS = 60*1;

    public Action OnValueChange;

    public UnityEngine.UI.Text TimerText;
    private int seconds;

    private static FuelTimer _instance;

    void Start()
    {
        _instance = this;
        if (PlayerPrefs.HasKey("LastFuelTimer") && PlayerInfo.Get(PlayerInfo.Param.CurrentFuel) < MAXFUEL)
        {
            var lastDate = Convert.ToDateTime(PlayerPrefs.GetString("LastFuelTimer"));
            // Whole minutes since the last save, rounded down. For example, 10.8 minutes gives 10,
            // which adds 10 fuel.
            var TimeToPass = (int)((DateTime.Now - lastDate).TotalSeconds / 60);
            if (PlayerInfo.Get(PlayerInfo.Param.CurrentFuel) + TimeToPass * _FUELPERINTERVAL < MAXFUEL)
            {
                PlayerInfo.Add(PlayerInfo.Param.CurrentFuel, TimeToPass * _FUELPERINTERVAL);
            }
            else
            {
                // Caps the refill at the maximum. For example, fuel 115 with 10 minutes elapsed
                // adds 5 and reaches 120, not 125.
                PlayerInfo.Add(PlayerInfo.Param.CurrentFuel, MAXFUEL - PlayerInfo.Get(PlayerInfo.Param.CurrentFuel));
            }

            if (OnValueChange != null)
            {
                OnValueChange();
            }
        }

        // The current time is saved here and in OnDestroy, so the next launch credits only the
        // time the timer was not running.
        PlayerPrefs.SetString("LastFuelTimer", DateTime.Now.ToString());

        seconds = _FUELINTERVALSECONDS;
        Check();
    }

    void OnDestroy()
    {
        _instance = null;
        CancelInvoke();
        PlayerPrefs.SetString("LastFuelTimer", DateTime.Now.ToString());
    }

    private void Check()
    {
        if (PlayerInfo.Get(PlayerInfo.Param.CurrentFuel) < MAXFUEL)
        {
            seconds--;
            // When the countdown hits zero, one unit of fuel is added and a new 60-second interval
            // starts.
            if (seconds == 0)
            {
                PlayerInfo.Add(PlayerInfo.Param.CurrentFuel, _FUELPERINTERVAL);
                seconds = _FUELINTERVALSECONDS;
                if (OnValueChange != null)
                {
                    OnValueChange();
                }
            }
            TimerText.text = seconds + "" + Localizator.s("sec");
            if (! TimerText.gameObject.activeSelf)
            {
                TimerText.gameObject.SetActive(true);
            }
        }
        else
        {
            // When fuel is full, the countdown text is hidden. OnValueChange fires only on the
            // change from visible to hidden.
            if (TimerText.gameObject.activeSelf)
            {
                TimerText.gameObject.SetActive(false);
                if (OnValueChange != null)
                {
                    OnValueChange();
                }
            }
        }

        // Schedules itself again, so it keeps ticking every second until OnDestroy calls
        // CancelInvoke.
        Invoke("Check", 1);
    }

    public static int TimeToFull()
    {
        int result = 0;
        if (_instance != null)
        {
            result += _instance.seconds;
        }
        else
        {
            result += _FUELINTERVALSECONDS;
        }

        // Adds one full interval for each missing unit beyond the one being counted down. For
        // example, fuel 117 with 30 s left gives 30 + floor(3 - 1) * 60 = 150 seconds.
        result += (int)(Mathf.Floor((MAXFUEL - PlayerInfo.Get(PlayerInfo.Param.CurrentFuel)) / _FUELPERINTERVAL - 1) * _FUELINTERVALSECONDS);
        return result;
    }
}
