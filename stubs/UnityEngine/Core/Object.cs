// Stand-in for UnityEngine.Object: identity, Unity's null rule, Instantiate, Destroy and scene queries.
using System;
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

	public int GetInstanceID() { return _instanceId; }

	internal static int NewInstanceId() { return ++_nextId; }

	internal bool IsAlive { get { return !_destroyed; } }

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

	// ---- Instantiate ----

	public static Object Instantiate(Object original)
	{
		return Cloner.Instantiate(original, null, false, false, default(Vector3), default(Quaternion));
	}

	public static Object Instantiate(Object original, Transform parent)
	{
		return Cloner.Instantiate(original, parent, false, false, default(Vector3), default(Quaternion));
	}

	public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
	{
		return Cloner.Instantiate(original, parent, instantiateInWorldSpace, false, default(Vector3), default(Quaternion));
	}

	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
	{
		return Cloner.Instantiate(original, null, true, true, position, rotation);
	}

	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
	{
		return Cloner.Instantiate(original, parent, true, true, position, rotation);
	}

	public static T Instantiate<T>(T original) where T : Object
	{
		return (T)Cloner.Instantiate(original, null, false, false, default(Vector3), default(Quaternion));
	}

	public static T Instantiate<T>(T original, Transform parent) where T : Object
	{
		return (T)Cloner.Instantiate(original, parent, false, false, default(Vector3), default(Quaternion));
	}

	public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
	{
		return (T)Cloner.Instantiate(original, parent, worldPositionStays, false, default(Vector3), default(Quaternion));
	}

	public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
	{
		return (T)Cloner.Instantiate(original, null, true, true, position, rotation);
	}

	public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
	{
		return (T)Cloner.Instantiate(original, parent, true, true, position, rotation);
	}

	// ---- Destroy ----

	public static void Destroy(Object obj) { Destroy(obj, 0f); }

	public static void Destroy(Object obj, float t)
	{
		if (ReferenceEquals(obj, null) || obj._destroyed) return;
		Engine.QueueDestroy(obj, t);
	}

	public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

	public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
	{
		if (ReferenceEquals(obj, null) || obj._destroyed) return;
		Engine.DestroyNow(obj);
	}

	public static void DontDestroyOnLoad(Object target)
	{
		GameObject go = target as GameObject;
		if (ReferenceEquals(go, null) && target is Component c) go = c.gameObject;
		if (!ReferenceEquals(go, null)) go.transform.root.gameObject._dontDestroyOnLoad = true;
	}

	// ---- queries ----

	public static T[] FindObjectsOfType<T>() where T : Object
	{
		List<T> list = new List<T>();
		foreach (Object o in Engine.FindActive(typeof(T), false)) list.Add((T)o);
		return list.ToArray();
	}

	public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
	{
		List<T> list = new List<T>();
		foreach (Object o in Engine.FindActive(typeof(T), includeInactive)) list.Add((T)o);
		return list.ToArray();
	}

	public static Object[] FindObjectsOfType(Type type)
	{
		return Engine.FindActive(type, false).ToArray();
	}

	public static T FindObjectOfType<T>() where T : Object
	{
		foreach (Object o in Engine.FindActive(typeof(T), false)) return (T)o;
		return null;
	}

	public static Object FindObjectOfType(Type type)
	{
		foreach (Object o in Engine.FindActive(type, false)) return o;
		return null;
	}
}
