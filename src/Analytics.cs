/*
 * Sends game events and purchases to two analytics back ends, Amplitude and Unity Analytics,
 * through static methods. LogEvent and Transaction each call Init on first use, so callers need no
 * setup step, and both share the cached Amplitude handle.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class Analytics : MonoBehaviour {
    static bool isInited = false;
    private static Amplitude amplitude;

    public static void Init() {
        amplitude = Amplitude.Instance;
        amplitude.init("YOUR_AMPLITUDE_API_KEY");
        isInited = true;
    }

    public static void LogEvent(string eventName, Dictionary<string, object> values = null) {
        if (!isInited)
            Init();
        amplitude.logEvent(eventName, values);
        // A null dictionary goes to the one-argument Unity overload instead of the two-argument
        // one.
        if (values == null) {
            UnityEngine.Analytics.Analytics.CustomEvent(eventName);
        } else {
            UnityEngine.Analytics.Analytics.CustomEvent(eventName, values);
        }
    }

    public static void Transaction(string productId, decimal price, string currency, string receipt, string signature) {
        if (!isInited)
            Init();
        // Amplitude receives only the price, converted from decimal to double; product, currency
        // and receipt go to Unity alone.
        amplitude.logRevenue((double)price);
        UnityEngine.Analytics.Analytics.Transaction(productId, price, currency, receipt, signature);
    }
}
