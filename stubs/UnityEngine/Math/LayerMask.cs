// Stand-in for UnityEngine.LayerMask: a bit mask of layers, convertible to and from int.
using System;
using System.Collections.Generic;

namespace UnityEngine;
[Serializable]
public struct LayerMask
{
	int m_Mask;

	static readonly Dictionary<int, string> names = new Dictionary<int, string>
	{
		{ 0, "Default" }, { 1, "TransparentFX" }, { 2, "Ignore Raycast" }, { 4, "Water" }, { 5, "UI" },
	};

	public int value { get { return m_Mask; } set { m_Mask = value; } }

	public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
	public static implicit operator LayerMask(int intVal)
	{
		LayerMask mask;
		mask.m_Mask = intVal;
		return mask;
	}

	public static string LayerToName(int layer)
	{
		string n;
		return names.TryGetValue(layer, out n) ? n : "";
	}

	public static int NameToLayer(string layerName)
	{
		foreach (var kv in names)
			if (kv.Value == layerName) return kv.Key;
		return -1;
	}

	public static int GetMask(params string[] layerNames)
	{
		int mask = 0;
		foreach (string name in layerNames)
		{
			int layer = NameToLayer(name);
			if (layer != -1) mask |= 1 << layer;
		}
		return mask;
	}
}
