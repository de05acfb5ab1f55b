using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh install: its own empty PlayerPrefs file, the game's static fields
/// back at their first values, the engine reset.
/// </summary>
public static class TestHost
{
    static readonly string folder = Path.Combine(Path.GetTempPath(), "dronegame-tests-" + Environment.ProcessId);
    static int count;
    static readonly List<(FieldInfo field, object value)> statics = new List<(FieldInfo, object)>();
    static MissionList.MissionState[] missionStates;

    public static string PrefsFile { get; private set; }

    [ModuleInitializer]
    internal static void Init()
    {
        foreach (var old in Directory.GetDirectories(Path.GetTempPath(), "dronegame-tests-*"))
            if (int.TryParse(old.Substring(old.LastIndexOf('-') + 1), out int pid) && !Running(pid))
                try { Directory.Delete(old, true); } catch (Exception) { }
        NewPrefsFile();
        missionStates = MissionList.items.Select(m => m.state).ToArray();
        foreach (var type in typeof(GameController).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
        {
            foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (field.IsInitOnly || field.IsLiteral)
                    continue;
                try { statics.Add((field, field.GetValue(null))); }
                catch (TypeInitializationException) { }
            }
        }
    }

    static bool Running(int pid)
    {
        try { return !System.Diagnostics.Process.GetProcessById(pid).HasExited; }
        catch (ArgumentException) { return false; }
    }

    static void NewPrefsFile()
    {
        if (PrefsFile != null)
            File.Delete(PrefsFile);
        Directory.CreateDirectory(folder);
        PrefsFile = Path.Combine(folder, "playerprefs" + (++count) + ".txt");
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", PrefsFile);
    }

    /// <summary>
    /// A fresh install without a scene: for the rules that need none.
    /// </summary>
    public static void Fresh()
    {
        NewPrefsFile();
        Engine.Reset();
        Dordevel.Purchasing.Purchases.TestAnswerPaid = false;
        Relaunch();
    }

    /// <summary>
    /// The game's static fields and mission table at their first values, as a new launch has them.
    /// </summary>
    public static void Relaunch()
    {
        foreach (var (field, value) in statics)
            field.SetValue(null, value);
        for (int i = 0; i < missionStates.Length; i++)
            MissionList.items[i].state = missionStates[i];
    }

    /// <summary>
    /// A fresh install started as the program starts it: the menu scene "UI" after its first frame.
    /// </summary>
    public static void Start()
    {
        Fresh();
        Boot.Start();
        Engine.Step();
    }

    /// <summary>
    /// The app closed (its scene ended, as the host does at its end) and started again on the same save.
    /// </summary>
    public static void Restart()
    {
        Engine.Unload();
        Relaunch();
        Boot.Start();
        Engine.Step();
    }

    public static string Run(string command) => Commands.Run(command);

    public static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// The first active object of that name; throws if there is none.
    /// </summary>
    public static GameObject Find(string name) => Commands.Find(name);

    public static bool IsShown(string name) => Engine.Objects.Any(go => go != null && go.name == name && go.activeInHierarchy);

    /// <summary>
    /// The active components of type T in the scene, in creation order.
    /// </summary>
    public static IEnumerable<T> All<T>() where T : class =>
        Engine.Objects.Where(go => go != null && go.activeInHierarchy).SelectMany(Commands.Own).Where(Commands.IsActive).OfType<T>();

    /// <summary>
    /// The text of the Text on the named active object.
    /// </summary>
    public static string Text(string name) => Find(name).GetComponent<UnityEngine.UI.Text>().text;
}
