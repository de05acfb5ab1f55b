// Stand-in for UnityEngine.Material and Sprite: assets that only keep their values.
using System.Collections.Generic;

namespace UnityEngine;
public class Sprite : Object { }

public class Material : Object
{
	private readonly Dictionary<string, Vector2> _offsets = new Dictionary<string, Vector2>();
	private readonly Dictionary<string, Vector2> _scales = new Dictionary<string, Vector2>();

	/// <summary>
	/// Unity's Material has no parameterless constructor; it needs a Shader or Material.
	/// </summary>
	public Material() { }

	internal Material(Material source)
	{
		name = source.name;
		foreach (var kv in source._offsets) _offsets[kv.Key] = kv.Value;
		foreach (var kv in source._scales) _scales[kv.Key] = kv.Value;
	}

	public Vector2 mainTextureOffset { get { Vector2 v; return _offsets.TryGetValue("_MainTex", out v) ? v : Vector2.zero; } set { _offsets["_MainTex"] = value; } }
	public Vector2 mainTextureScale { get { Vector2 v; return _scales.TryGetValue("_MainTex", out v) ? v : Vector2.one; } set { _scales["_MainTex"] = value; } }
}
