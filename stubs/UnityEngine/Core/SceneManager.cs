// Stand-in for UnityEngine.SceneManagement: scenes are built by builders the host registers.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;
public enum LoadSceneMode
{
	Single = 0,
	Additive = 1
}

public struct Scene
{
	private readonly string _name;

	internal Scene(string name) { _name = name; }

	public string name { get { return _name ?? ""; } }
	public string path { get { return "Assets/Scenes/" + name + ".unity"; } }
	public int buildIndex { get { return SceneManager.IndexOf(_name); } }
	public bool isLoaded { get { return !string.IsNullOrEmpty(_name) && _name == SceneManager._activeName; } }
	public bool IsValid() { return !string.IsNullOrEmpty(_name); }

	public int rootCount { get { return GetRootGameObjects().Length; } }

	public GameObject[] GetRootGameObjects()
	{
		List<GameObject> list = new List<GameObject>();
		if (!isLoaded) return list.ToArray();
		foreach (GameObject go in Engine.SceneObjects())
			if (ReferenceEquals(go.transform.parent, null)) list.Add(go);
		return list.ToArray();
	}

	public static bool operator ==(Scene a, Scene b) { return a.name == b.name; }
	public static bool operator !=(Scene a, Scene b) { return a.name != b.name; }
	public override bool Equals(object other) { return other is Scene s && s == this; }
	public override int GetHashCode() { return name.GetHashCode(); }
}

public static class SceneManager
{
	internal static string _activeName = "";
	private static readonly Dictionary<string, Action<string>> _builders = new Dictionary<string, Action<string>>();
	private static readonly List<string> _order = new List<string>();

	public static void RegisterBuilder(string sceneName, Action<string> build)
	{
		if (!_builders.ContainsKey(sceneName)) _order.Add(sceneName);
		_builders[sceneName] = build;
	}

	internal static Action<string> GetBuilder(string name)
	{
		Action<string> b;
		return name != null && _builders.TryGetValue(name, out b) ? b : null;
	}

	internal static int IndexOf(string name) { return name == null ? -1 : _order.IndexOf(name); }

	internal static void ResetState()
	{
		_activeName = "";
		_builders.Clear();
		_order.Clear();
	}

	public static int sceneCount { get { return string.IsNullOrEmpty(_activeName) ? 0 : 1; } }
	public static int sceneCountInBuildSettings { get { return _order.Count; } }

	public static Scene GetActiveScene() { return new Scene(_activeName); }

	public static Scene GetSceneByName(string name) { return name == _activeName ? new Scene(name) : default(Scene); }

	public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }

	public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.RequestScene(sceneName); }

	public static void LoadScene(int sceneBuildIndex)
	{
		if (sceneBuildIndex < 0 || sceneBuildIndex >= _order.Count)
		{
			Debug.LogError("Cannot load scene: Invalid scene index " + sceneBuildIndex);
			return;
		}
		Engine.RequestScene(_order[sceneBuildIndex]);
	}

	public static bool UnloadScene(string sceneName) { return false; }

	public static bool UnloadScene(Scene scene) { return false; }

	public static bool UnloadScene(int sceneBuildIndex) { return false; }
}
