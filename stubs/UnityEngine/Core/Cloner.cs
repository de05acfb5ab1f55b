// Stand-in for Unity's object cloning and serializer defaults: deep copy of a hierarchy with references remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;
internal static class Cloner
{
	private const BindingFlags AllInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
	private static readonly Dictionary<Type, List<FieldInfo>> _fields = new Dictionary<Type, List<FieldInfo>>();
	private static readonly MethodInfo _memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

	private static bool IsEngineBase(Type t)
	{
		return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object) || t == typeof(object);
	}

	private static List<FieldInfo> Fields(Type type)
	{
		List<FieldInfo> list;
		if (_fields.TryGetValue(type, out list)) return list;
		list = new List<FieldInfo>();
		for (Type ty = type; ty != null && !IsEngineBase(ty); ty = ty.BaseType)
			foreach (FieldInfo f in ty.GetFields(AllInstance))
				if (!f.IsLiteral) list.Add(f);
		_fields[type] = list;
		return list;
	}

	private static bool IsSerializedField(FieldInfo f)
	{
		if (((int)f.Attributes & 0x0080) != 0 || f.IsStatic) return false;
		if (f.IsPublic) return true;
		foreach (object a in f.GetCustomAttributes(false))
		{
			string n = a.GetType().Name;
			if (n == "SerializeField" || n == "SerializeFieldAttribute" || n == "SerializeReference" || n == "SerializeReferenceAttribute") return true;
		}
		return false;
	}

	private static bool IsSystemType(Type t)
	{
		string ns = t.Namespace ?? "";
		return ns == "System" || ns.StartsWith("System.", StringComparison.Ordinal) || t.Assembly == typeof(object).Assembly;
	}

	private static bool IsSerializableClass(Type t)
	{
		return t.IsClass && !t.IsAbstract && !t.IsGenericType && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
			&& !IsSystemType(t) && ((int)t.Attributes & 0x2000) != 0;
	}

	private static bool IsList(Type t)
	{
		return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
	}

	internal static void FillDefaults(object target, Type type, int depth)
	{
		// Fields are filled only down to depth 7, shallower than Unity's serialization depth limit
		// of 10.
		if (depth > 7) return;
		foreach (FieldInfo f in Fields(type))
		{
			if (f.IsInitOnly || !IsSerializedField(f)) continue;
			Type ft = f.FieldType;
			if (f.GetValue(target) != null) continue;
			object v = null;
			if (ft == typeof(string)) v = "";
			else if (ft.IsArray && ft.GetArrayRank() == 1) v = Array.CreateInstance(ft.GetElementType(), 0);
			else if (IsList(ft)) v = Activator.CreateInstance(ft);
			else if (IsSerializableClass(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
			{
				try { v = Activator.CreateInstance(ft); } catch { v = null; }
				if (v != null) FillDefaults(v, ft, depth + 1);
			}
			if (v != null) f.SetValue(target, v);
		}
	}

	internal static Object Instantiate(Object original, Transform parent)
	{
		if (ReferenceEquals(original, null) || original._destroyed)
			throw new ArgumentException("The Object you want to instantiate is null.");
		GameObject src = original as GameObject ?? ((Component)original).gameObject;

		Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
		List<GameObject> created = new List<GameObject>();
		GameObject root = CloneTree(src, null, map, created);
		root._name = src._name + "(Clone)";
		foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
		{
			if (pair.Key is Component oc && !(pair.Key is Transform))
				CopyComponent(oc, (Component)pair.Value, map);
		}

		Transform rt = root._transform;
		Transform st = src._transform;
		if (!ReferenceEquals(parent, null)) rt.SetParentRaw(parent);
		else if (!ReferenceEquals(st._parent, null))
		{
			rt._localPosition = st.position;
			rt._localRotation = st.rotation;
			rt._localScale = st.lossyScale;
		}

		if (!root._isPrefab && Engine._loading == 0)
		{
			foreach (GameObject g in created) g._dormant = false;
			if (root.activeInHierarchy) Engine.ActivateHierarchy(root);
		}

		if (original is GameObject) return root;
		object mapped;
		return map.TryGetValue(original, out mapped) ? (Object)mapped : null;
	}

	private static GameObject CloneTree(GameObject src, GameObject parentClone, Dictionary<object, object> map, List<GameObject> created)
	{
		GameObject g = new GameObject(src._name, src._transform is RectTransform);
		g._dormant = true;
		created.Add(g);
		g._activeSelf = src._activeSelf;
		g.layer = src.layer;
		g.tag = src.tag;
		map[src] = g;
		Transform st = src._transform, gt = g._transform;
		map[st] = gt;
		gt._localPosition = st._localPosition;
		gt._localRotation = st._localRotation;
		gt._localScale = st._localScale;
		if (st is RectTransform srt && gt is RectTransform grt)
		{
			grt._anchorMin = srt._anchorMin;
			grt._anchorMax = srt._anchorMax;
			grt._sizeDelta = srt._sizeDelta;
			grt._pivot = srt._pivot;
		}
		if (!ReferenceEquals(parentClone, null)) gt.SetParentRaw(parentClone._transform);
		foreach (Component c in src._components)
		{
			if (c is Transform || c._destroyed) continue;
			Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
			map[c] = cc;
			Engine.Attach(g, cc);
		}
		foreach (Transform child in st._children.ToArray())
			if (!child._destroyed) CloneTree(child.gameObject, g, map, created);
		return g;
	}

	/// <summary>
	/// Every instance field is copied, serialized or not, except non-serialized reference objects
	/// of other kinds, which keep the new instance's initial value; Unity's Instantiate copies only
	/// serialized fields.
	/// </summary>
	private static void CopyComponent(Component from, Component to, Dictionary<object, object> map)
	{
		foreach (FieldInfo f in Fields(from.GetType()))
		{
			object v = f.GetValue(from);
			bool keepInitial;
			object nv = CloneValue(v, map, IsSerializedField(f), 0, out keepInitial);
			if (keepInitial) continue;
			try { f.SetValue(to, nv); } catch (FieldAccessException) { }
		}
		if (from is Behaviour fb && to is Behaviour tb) tb._enabled = fb._enabled;
	}

	private static object CloneValue(object v, Dictionary<object, object> map, bool serialized, int depth, out bool keepInitial)
	{
		keepInitial = false;
		if (v == null) return null;
		object mapped;
		if (v is Object o) return map.TryGetValue(o, out mapped) ? mapped : o;
		Type t = v.GetType();
		if (t.IsValueType || v is string || v is Delegate) return v;
		if (v is Array arr)
		{
			Type et = t.GetElementType();
			if (arr.Rank != 1 || et.IsPrimitive || et.IsEnum || et == typeof(string)) return arr.Clone();
			Array na = Array.CreateInstance(et, arr.Length);
			for (int i = 0; i < arr.Length; i++)
			{
				bool k;
				na.SetValue(CloneValue(arr.GetValue(i), map, true, depth + 1, out k), i);
			}
			return na;
		}
		if (IsList(t))
		{
			IList nl = (IList)Activator.CreateInstance(t);
			foreach (object item in (IList)v)
			{
				bool k;
				nl.Add(CloneValue(item, map, true, depth + 1, out k));
			}
			return nl;
		}
		if (IsSerializableClass(t) && depth < 8)
		{
			// An object reached twice stays shared in the copy through map, while Unity's
			// serializer makes separate copies unless SerializeReference is used.
			if (map.TryGetValue(v, out mapped)) return mapped;
			object copy = _memberwiseClone.Invoke(v, null);
			map[v] = copy;
			foreach (FieldInfo f in Fields(t))
			{
				bool k;
				object nv = CloneValue(f.GetValue(v), map, true, depth + 1, out k);
				if (!k) f.SetValue(copy, nv);
			}
			return copy;
		}
		if (!serialized || IsSystemType(t)) keepInitial = true;
		return v;
	}
}
