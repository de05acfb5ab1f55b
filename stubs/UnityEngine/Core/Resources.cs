// Stand-in for UnityEngine.Resources and TextAsset: prefabs the host registers, text files beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine;
public class TextAsset : Object
{
	private readonly string _text;

	internal TextAsset(byte[] bytes)
	{
		_text = Encoding.UTF8.GetString(bytes);
		if (_text.Length > 0 && _text[0] == '\uFEFF') _text = _text.Substring(1);
	}

	public string text { get { return _text; } }
}

public static class Resources
{
	private static readonly Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();
	private static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();

	public static void Register(string path, Func<GameObject> build)
	{
		GameObject go = Engine.BuildPrefab(build);
		_prefabs[Normalize(path)] = go;
	}

	internal static void ResetState()
	{
		_prefabs.Clear();
		_assets.Clear();
	}

	private static string Normalize(string path) { return (path ?? "").Replace('\\', '/').Trim('/'); }

	private static TextAsset LoadText(string path)
	{
		Object cached;
		if (_assets.TryGetValue("text:" + path, out cached)) return (TextAsset)cached;
		string f = Path.Combine(AppContext.BaseDirectory, "Resources", path) + ".txt";
		if (!File.Exists(f)) return null;
		TextAsset ta = new TextAsset(File.ReadAllBytes(f));
		ta._name = Path.GetFileName(path);
		_assets["text:" + path] = ta;
		return ta;
	}

	private static Object Blank(Type type, string path)
	{
		string key = type.FullName + ":" + path;
		Object cached;
		if (_assets.TryGetValue(key, out cached)) return cached;
		Object o = (Object)Activator.CreateInstance(type, true);
		o._name = Path.GetFileName(path);
		_assets[key] = o;
		return o;
	}

	public static Object Load(string path)
	{
		path = Normalize(path);
		GameObject go;
		if (_prefabs.TryGetValue(path, out go) && !go._destroyed) return go;
		return LoadText(path);
	}

	public static T Load<T>(string path) where T : Object
	{
		path = Normalize(path);
		if (typeof(T) == typeof(TextAsset)) return (T)(Object)LoadText(path);
		// For types other than TextAsset this stub never looks at registered prefabs or files: it
		// hands back a new instance cached per type and path, where Unity returns null for a
		// missing asset.
		return (T)Blank(typeof(T), path);
	}
}
