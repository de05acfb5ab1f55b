// Stand-in for UnityEngine.GameObject: components, activation and lookup by name or tag.
using System;
using System.Collections.Generic;

namespace UnityEngine;
public sealed class GameObject : Object
{
	internal readonly List<Component> _components = new List<Component>();
	internal Transform _transform;
	internal bool _activeSelf = true;
	internal bool _isPrefab;
	internal bool _dormant;
	private int _layer;
	private string _tag = "Untagged";

	public GameObject(string name) : this(name, false) { }

	public GameObject(string name, params Type[] components) : this(name, false)
	{
		if (components == null) return;
		foreach (Type t in components) AddComponent(t);
	}

	internal GameObject(string name, bool rect)
	{
		_name = name ?? "";
		_transform = rect ? new RectTransform() : new Transform();
		_transform._gameObject = this;
		_components.Add(_transform);
		Engine.Register(this);
	}

	public GameObject gameObject { get { return this; } }
	public Transform transform { get { return _transform; } }

	/// <summary>
	/// Any int is stored as the layer here, while Unity rejects layers outside 0 to 31 with an
	/// error.
	/// </summary>
	public int layer { get { return _layer; } set { _layer = value; } }
	/// <summary>
	/// Any tag string is accepted here, with no check that it is defined, which Unity enforces;
	/// null becomes "Untagged".
	/// </summary>
	public string tag { get { return _tag; } set { _tag = value ?? "Untagged"; } }

	public bool activeSelf { get { return _activeSelf; } }

	public bool activeInHierarchy
	{
		get
		{
			if (_destroyed || !_activeSelf) return false;
			Transform p = _transform._parent;
			return ReferenceEquals(p, null) || p.gameObject.activeInHierarchy;
		}
	}

	public void SetActive(bool value)
	{
		if (_activeSelf == value) return;
		bool before = activeInHierarchy;
		_activeSelf = value;
		bool after = activeInHierarchy;
		if (before != after && !_dormant)
		{
			if (after) Engine.ActivateHierarchy(this);
			else Engine.DeactivateHierarchy(this);
		}
	}

	public T GetComponent<T>()
	{
		foreach (Component c in _components)
			if (!c._destroyed && c is T t) return t;
		return default(T);
	}

	public Component GetComponent(Type type)
	{
		foreach (Component c in _components)
			if (!c._destroyed && type.IsInstanceOfType(c)) return c;
		return null;
	}

	public T[] GetComponents<T>()
	{
		List<T> list = new List<T>();
		foreach (Component c in _components)
			if (!c._destroyed && c is T t) list.Add(t);
		return list.ToArray();
	}

	private void CollectInChildren(Type type, bool includeInactive, List<Component> into, bool firstOnly)
	{
		if (_destroyed) return;
		if (!includeInactive && !activeInHierarchy) return;
		foreach (Component c in _components)
		{
			if (!c._destroyed && type.IsInstanceOfType(c))
			{
				into.Add(c);
				if (firstOnly) return;
			}
		}
		foreach (Transform child in _transform._children.ToArray())
		{
			child.gameObject.CollectInChildren(type, includeInactive, into, firstOnly);
			if (firstOnly && into.Count > 0) return;
		}
	}

	public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

	public T GetComponentInChildren<T>(bool includeInactive)
	{
		List<Component> list = new List<Component>();
		CollectInChildren(typeof(T), includeInactive, list, true);
		return list.Count > 0 ? (T)(object)list[0] : default(T);
	}

	public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

	public T[] GetComponentsInChildren<T>(bool includeInactive)
	{
		List<Component> list = new List<Component>();
		CollectInChildren(typeof(T), includeInactive, list, false);
		T[] result = new T[list.Count];
		for (int i = 0; i < list.Count; i++) result[i] = (T)(object)list[i];
		return result;
	}

	public T GetComponentInParent<T>()
	{
		for (Transform t = _transform; !ReferenceEquals(t, null); t = t._parent)
		{
			GameObject go = t.gameObject;
			if (!go.activeInHierarchy) continue;
			foreach (Component c in go._components)
				if (!c._destroyed && c is T found) return found;
		}
		return default(T);
	}

	public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

	public Component AddComponent(Type componentType)
	{
		if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
		{
			Debug.LogError("AddComponent: invalid component type " + componentType);
			return null;
		}
		if (componentType == typeof(Transform)) return _transform;
		if (componentType == typeof(RectTransform))
		{
			if (_transform is RectTransform existing) return existing;
			return Engine.ReplaceWithRectTransform(this);
		}
		foreach (Type required in Engine.RequiredComponents(componentType))
		{
			if (required == typeof(RectTransform)) { AddComponent(typeof(RectTransform)); continue; }
			if (required == typeof(Transform) || required.IsAbstract || required.IsInterface) continue;
			if (GetComponent(required) == null) AddComponent(required);
		}
		Component c = (Component)Activator.CreateInstance(componentType, true);
		Engine.FillSerializedDefaults(c);
		Engine.Attach(this, c);
		return c;
	}

	public static GameObject Find(string name)
	{
		if (name == null) return null;
		if (name.Contains("/"))
		{
			bool absolute = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
				Transform t = go._transform;
				bool ok = true;
				for (int i = parts.Length - 2; i >= 0; i--)
				{
					t = t._parent;
					if (ReferenceEquals(t, null) || t.name != parts[i]) { ok = false; break; }
				}
				if (ok && absolute && !ReferenceEquals(t._parent, null)) ok = false;
				if (ok) return go;
			}
			return null;
		}
		foreach (GameObject go in Engine.SceneObjects())
			if (go.activeInHierarchy && go.name == name) return go;
		return null;
	}
}
