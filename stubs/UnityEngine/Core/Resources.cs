// Stand-in for UnityEngine.Resources and TextAsset: prefabs the host registers, text files beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine;
public class TextAsset : Object
{
	private readonly string _text;
	private readonly byte[] _bytes;

	public TextAsset() : this("") { }

	public TextAsset(string text)
	{
		_text = text ?? "";
		_bytes = Encoding.UTF8.GetBytes(_text);
	}

	internal TextAsset(byte[] bytes)
	{
		_bytes = bytes;
		_text = Encoding.UTF8.GetString(bytes);
		if (_text.Length > 0 && _text[0] == '\uFEFF') _text = _text.Substring(1);
	}

	public string text { get { return _text; } }
	public byte[] bytes { get { return _bytes; } }
	public override string ToString() { return _text; }
}

public static class Resources
{
	private static readonly Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();
	private static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();
	private static readonly string[] _textExtensions = { ".txt", ".json", ".csv", ".xml", ".bytes", ".html", ".htm", ".yaml" };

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
		string baseFile = Path.Combine(AppContext.BaseDirectory, "Resources", path);
		foreach (string ext in _textExtensions)
		{
			string f = baseFile + ext;
			if (!File.Exists(f)) continue;
			TextAsset ta = new TextAsset(File.ReadAllBytes(f));
			ta._name = Path.GetFileName(path);
			_assets["text:" + path] = ta;
			return ta;
		}
		return null;
	}

	private static Object Blank(Type type, string path)
	{
		string key = type.FullName + ":" + path;
		Object cached;
		if (_assets.TryGetValue(key, out cached)) return cached;
		if (type.IsAbstract || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) return null;
		Object o;
		try { o = (Object)Activator.CreateInstance(type, true); }
		catch (MissingMethodException) { return null; }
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

	public static Object Load(string path, Type systemTypeInstance)
	{
		path = Normalize(path);
		if (systemTypeInstance == null || systemTypeInstance == typeof(Object)) return Load(path);
		GameObject go;
		if (_prefabs.TryGetValue(path, out go) && !go._destroyed)
		{
			if (systemTypeInstance == typeof(GameObject)) return go;
			if (typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
		}
		if (systemTypeInstance == typeof(TextAsset)) return LoadText(path);
		if (systemTypeInstance == typeof(GameObject) || typeof(Component).IsAssignableFrom(systemTypeInstance)) return null;
		return Blank(systemTypeInstance, path);
	}

	public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

	public static T[] LoadAll<T>(string path) where T : Object
	{
		List<T> list = new List<T>();
		string prefix = Normalize(path);
		foreach (KeyValuePair<string, GameObject> p in _prefabs)
		{
			if (p.Value._destroyed || !(prefix.Length == 0 || p.Key == prefix || p.Key.StartsWith(prefix + "/", StringComparison.Ordinal))) continue;
			if (p.Value is T t) list.Add(t);
			else if (typeof(Component).IsAssignableFrom(typeof(T)) && p.Value.GetComponent(typeof(T)) is T c) list.Add(c);
		}
		return list.ToArray();
	}

	public static void UnloadAsset(Object assetToUnload) { }
}
