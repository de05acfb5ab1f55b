// Stand-in for UnityEngine.Object: identity, Unity's null rule, Instantiate, Destroy and scene queries.
using System.Collections.Generic;

namespace UnityEngine;
public class Object
{
	private static int _nextId;
	internal int _instanceId = ++_nextId;
	internal bool _destroyed;
	internal string _name = "";

	public string name
	{
		get { return GetNameCore(); }
		set { SetNameCore(value); }
	}

	internal virtual string GetNameCore() { return _name; }
	internal virtual void SetNameCore(string value) { _name = value ?? ""; }

	public override string ToString() { return name + " (" + GetType().FullName + ")"; }

	public override bool Equals(object other)
	{
		Object o = other as Object;
		if (o == null && other != null && !(other is Object)) return false;
		return Compare(this, o);
	}

	public override int GetHashCode() { return _instanceId; }

	private static bool Compare(Object x, Object y)
	{
		bool xNull = ReferenceEquals(x, null) || x._destroyed;
		bool yNull = ReferenceEquals(y, null) || y._destroyed;
		if (xNull && yNull) return true;
		if (xNull || yNull) return false;
		return ReferenceEquals(x, y);
	}

	public static bool operator ==(Object x, Object y) { return Compare(x, y); }
	public static bool operator !=(Object x, Object y) { return !Compare(x, y); }
	public static implicit operator bool(Object exists) { return !ReferenceEquals(exists, null) && !exists._destroyed; }

	public static T Instantiate<T>(T original) where T : Object
	{
		return (T)Cloner.Instantiate(original, null);
	}

	public static T Instantiate<T>(T original, Transform parent) where T : Object
	{
		return (T)Cloner.Instantiate(original, parent);
	}

	public static void Destroy(Object obj)
	{
		if (ReferenceEquals(obj, null) || obj._destroyed) return;
		Engine.QueueDestroy(obj, 0f);
	}

	public static T[] FindObjectsOfType<T>() where T : Object
	{
		bool wantsGo = typeof(T) == typeof(GameObject);
		List<T> list = new List<T>();
		foreach (GameObject go in Engine.SceneObjects())
		{
			if (!go.activeInHierarchy) continue;
			if (wantsGo) { list.Add((T)(Object)go); continue; }
			foreach (Component c in go._components)
				if (!c._destroyed && c is T t) list.Add(t);
		}
		return list.ToArray();
	}
}
