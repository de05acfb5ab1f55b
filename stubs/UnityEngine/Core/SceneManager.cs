// Stand-in for UnityEngine.SceneManagement: scenes are built by builders the host registers.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;
public struct Scene
{
	private readonly string _name;

	internal Scene(string name) { _name = name; }

	public string name { get { return _name ?? ""; } }
}

public static class SceneManager
{
	internal static string _activeName = "";
	private static readonly Dictionary<string, Action<string>> _builders = new Dictionary<string, Action<string>>();

	public static void RegisterBuilder(string sceneName, Action<string> build) { _builders[sceneName] = build; }

	internal static Action<string> GetBuilder(string name)
	{
		Action<string> b;
		return name != null && _builders.TryGetValue(name, out b) ? b : null;
	}

	internal static void ResetState()
	{
		_activeName = "";
		_builders.Clear();
	}

	public static Scene GetActiveScene() { return new Scene(_activeName); }

	public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }

	/// <summary>
	/// Always returns false and unloads nothing, unlike Unity, which unloads the named scene.
	/// </summary>
	public static bool UnloadScene(string sceneName) { return false; }
}
