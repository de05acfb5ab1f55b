/*
 * Turns the running game into text for one answer. The first pass collects every active object
 * whose x scale is non-zero. It lists the windows among them, then the visible texts, partial
 * fills and faded groups of each object, and finally drains the engine log. The log is cleared on
 * each print, so each logged line appears exactly once.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// What the player would see: the scene, the open windows and popups, every shown text, the
/// partly filled images (gauges, health bars) and what the services logged since the last print.
/// </summary>
public static class ScreenPrinter
{
    public static string Print()
    {
        var s = new StringBuilder();
        s.AppendLine("== scene " + SceneManager.GetActiveScene().name + " ==");
        // An x scale of zero counts as not shown.
        var live = Engine.Objects.Where(go => go != null && go.activeInHierarchy && go.transform.lossyScale.x != 0f).ToList();

        var windows = new List<GameObject>();
        foreach (var go in live)
        {
            bool isWindow = Commands.Own(go).Any(c => c is IWindow && Commands.IsActive(c));
            bool named = go.name.Contains("Window") || go.name.Contains("Popup");
            // An active IWindow component always counts as a window. A name containing Window or
            // Popup counts too, unless the object sits under a window already listed, so named
            // parts inside a window do not repeat.
            if (isWindow || (named && !windows.Any(w => IsUnder(go, w))))
                windows.Add(go);
        }
        if (windows.Count > 0)
            s.AppendLine("windows: " + string.Join(", ", windows.Select(w => w.name)));

        foreach (var go in live)
        {
            foreach (var c in Commands.Own(go))
            {
                if (!Commands.IsActive(c))
                    continue;
                var text = c as Text;
                if (text != null && !string.IsNullOrEmpty(text.text))
                    s.AppendLine("  " + go.name + ": " + text.text.Replace("\r", "").Replace("\n", " / "));
                var image = c as Image;
                // Filled images always print, even when full (as 1.00). Other images print only
                // when their fill is below 1.
                if (image != null && (image.fillAmount < 1f || image.type == Image.Type.Filled))
                    s.AppendLine("  " + go.name + " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
                var group = c as CanvasGroup;
                // A group prints only when it is faded below full alpha.
                if (group != null && group.alpha < 1f)
                    s.AppendLine("  " + go.name + " alpha " + group.alpha.ToString("0.00", CultureInfo.InvariantCulture));
            }
        }

        foreach (var line in Engine.Logged)
            s.AppendLine("log " + line);
        Engine.Logged.Clear();
        return s.ToString();
    }

    static bool IsUnder(GameObject go, GameObject ancestor)
    {
        // The walk starts at the parent, so an object is never under itself.
        for (var t = go.transform.parent; t != null; t = t.parent)
            if (t.gameObject == ancestor)
                return true;
        return false;
    }
}
