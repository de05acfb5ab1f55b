// Stand-in for UnityEngine.Material, Shader, Texture and Sprite: assets that only keep their values.
using System.Collections.Generic;

namespace UnityEngine;
public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2, MirrorOnce = 3 }
public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }

public class Shader : Object
{
	public static Shader Find(string name)
	{
		Shader s = new Shader();
		s.name = name;
		return s;
	}
}

public class Texture : Object
{
	public int width;
	public int height;
	public TextureWrapMode wrapMode;
	public FilterMode filterMode = FilterMode.Bilinear;
}

public class Texture2D : Texture
{
	public Texture2D(int width, int height)
	{
		this.width = width;
		this.height = height;
	}

	public Texture2D() : this(1, 1) { }

	public static Texture2D whiteTexture { get { return new Texture2D(4, 4); } }
	public void Apply() { }
	public void SetPixel(int x, int y, Color color) { }
	public Color GetPixel(int x, int y) { return Color.white; }
}

public class Sprite : Object
{
	public Texture2D texture;
	public Rect rect = new Rect(0f, 0f, 1f, 1f);
	public Vector2 pivot = new Vector2(0.5f, 0.5f);
	public float pixelsPerUnit = 100f;

	public Sprite() { }

	public Sprite(string name) { this.name = name; }

	public Rect textureRect { get { return rect; } }

	public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
	{
		Sprite s = new Sprite();
		s.texture = texture;
		s.rect = rect;
		s.pivot = pivot;
		s.pixelsPerUnit = pixelsPerUnit;
		return s;
	}
}

public class Material : Object
{
	public Shader shader;
	public int renderQueue = -1;
	private readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();
	private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
	private readonly Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();
	private readonly Dictionary<string, Vector2> _offsets = new Dictionary<string, Vector2>();
	private readonly Dictionary<string, Vector2> _scales = new Dictionary<string, Vector2>();
	private readonly HashSet<string> _keywords = new HashSet<string>();

	public Material() { }

	public Material(Shader shader) { this.shader = shader; }

	public Material(Material source)
	{
		if (source == null) return;
		name = source.name;
		CopyPropertiesFromMaterial(source);
	}

	public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
	public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
	public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
	public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
	public string[] shaderKeywords { get { return new List<string>(_keywords).ToArray(); } set { _keywords.Clear(); if (value != null) foreach (string k in value) _keywords.Add(k); } }

	public bool HasProperty(string name)
	{
		return _colors.ContainsKey(name) || _floats.ContainsKey(name) || _textures.ContainsKey(name);
	}

	public void SetColor(string name, Color value) { _colors[name] = value; }
	public Color GetColor(string name) { Color c; return _colors.TryGetValue(name, out c) ? c : Color.white; }
	public void SetFloat(string name, float value) { _floats[name] = value; }
	public float GetFloat(string name) { float f; return _floats.TryGetValue(name, out f) ? f : 0f; }
	public void SetInt(string name, int value) { _floats[name] = value; }
	public int GetInt(string name) { return (int)GetFloat(name); }
	public void SetTexture(string name, Texture value) { _textures[name] = value; }
	public Texture GetTexture(string name) { Texture t; return _textures.TryGetValue(name, out t) ? t : null; }
	public void SetTextureOffset(string name, Vector2 value) { _offsets[name] = value; }
	public Vector2 GetTextureOffset(string name) { Vector2 v; return _offsets.TryGetValue(name, out v) ? v : Vector2.zero; }
	public void SetTextureScale(string name, Vector2 value) { _scales[name] = value; }
	public Vector2 GetTextureScale(string name) { Vector2 v; return _scales.TryGetValue(name, out v) ? v : Vector2.one; }
	public void EnableKeyword(string keyword) { _keywords.Add(keyword); }
	public void DisableKeyword(string keyword) { _keywords.Remove(keyword); }
	public bool IsKeywordEnabled(string keyword) { return _keywords.Contains(keyword); }

	public void CopyPropertiesFromMaterial(Material source)
	{
		if (source == null) return;
		shader = source.shader;
		renderQueue = source.renderQueue;
		foreach (var kv in source._colors) _colors[kv.Key] = kv.Value;
		foreach (var kv in source._floats) _floats[kv.Key] = kv.Value;
		foreach (var kv in source._textures) _textures[kv.Key] = kv.Value;
		foreach (var kv in source._offsets) _offsets[kv.Key] = kv.Value;
		foreach (var kv in source._scales) _scales[kv.Key] = kv.Value;
		foreach (string k in source._keywords) _keywords.Add(k);
	}
}
