// Stand-in for the Unity player loop: object registry, lifecycle messages, frame step, destroys and scene loads.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;
public static class Engine
{
	public static List<string> Logged = new List<string>();
	public static bool QuitRequested;

	internal static List<GameObject> _scene = new List<GameObject>();
	internal static List<GameObject> _prefabs = new List<GameObject>();
	internal static List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
	internal static List<GameObject> _pendingWake = new List<GameObject>();
	internal static int _prefabMode;
	internal static int _loading;
	internal static bool _inFrame;
	internal static bool _inLoad;
	internal static string _pendingScene;
	private static List<KeyValuePair<Object, double>> _destroyQueue = new List<KeyValuePair<Object, double>>();

	private const BindingFlags AllInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
	private static readonly Dictionary<(Type, string, int), MethodInfo> _methods = new Dictionary<(Type, string, int), MethodInfo>();

	public static IEnumerable<GameObject> Objects { get { return SceneObjects(); } }

	internal static void Register(GameObject go)
	{
		if (_prefabMode > 0)
		{
			go._isPrefab = true;
			go._dormant = true;
			_prefabs.Add(go);
			return;
		}
		_scene.Add(go);
		if (_loading > 0)
		{
			go._dormant = true;
			_pendingWake.Add(go);
		}
	}

	internal static List<GameObject> SceneObjects()
	{
		List<GameObject> list = new List<GameObject>(_scene.Count);
		foreach (GameObject go in _scene)
			if (!go._destroyed) list.Add(go);
		return list;
	}

	internal static int RootIndex(Transform t)
	{
		int i = 0;
		foreach (GameObject go in _scene)
		{
			if (go._destroyed || !ReferenceEquals(go._transform._parent, null)) continue;
			if (ReferenceEquals(go._transform, t)) return i;
			i++;
		}
		return 0;
	}

	internal static void Report(Exception e)
	{
		while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
		string where = "";
		if (e.StackTrace != null)
		{
			foreach (string line in e.StackTrace.Split('\n'))
			{
				string l = line.Trim();
				if (l.StartsWith("at System.", StringComparison.Ordinal)) continue;
				where = " " + l;
				break;
			}
		}
		Logged.Add("[exception] " + e.GetType().Name + ": " + e.Message + where);
	}

	internal static MethodInfo FindMethod(Type t, string name, int paramCount)
	{
		var key = (t, name, paramCount);
		MethodInfo found;
		if (_methods.TryGetValue(key, out found)) return found;
		found = null;
		for (Type ty = t; ty != null && ty != typeof(MonoBehaviour) && ty != typeof(object); ty = ty.BaseType)
		{
			foreach (MethodInfo m in ty.GetMethods(AllInstance))
			{
				if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length != paramCount) continue;
				found = m;
				break;
			}
			if (found != null) break;
		}
		_methods[key] = found;
		return found;
	}

	private static object Invoke(MethodInfo m, object target, object[] args)
	{
		try { return m.Invoke(target, args); }
		catch (TargetInvocationException e) { Report(e.InnerException ?? e); return null; }
		catch (Exception e) { Report(e); return null; }
	}

	internal static void CallMessage(MonoBehaviour mb, string name)
	{
		MethodInfo m = FindMethod(mb.GetType(), name, 0);
		if (m == null) return;
		object r = Invoke(m, mb, null);
		// Any message returning an IEnumerator becomes a coroutine here, while Unity lets only
		// Start run as one, not Awake, OnEnable, OnDisable or OnDestroy.
		if (r is System.Collections.IEnumerator routine && !mb._destroyed) Scheduler.Start(mb, routine, null);
	}

	internal static bool TryCall(MonoBehaviour mb, string name, object value, out object result)
	{
		result = null;
		Type t = mb.GetType();
		MethodInfo m1 = FindMethod(t, name, 1);
		MethodInfo m0 = FindMethod(t, name, 0);
		if (value != null && m1 != null && m1.GetParameters()[0].ParameterType.IsInstanceOfType(value))
		{
			result = Invoke(m1, mb, new[] { value });
			return true;
		}
		if (m0 != null)
		{
			result = Invoke(m0, mb, null);
			return true;
		}
		if (m1 != null && value == null && !m1.GetParameters()[0].ParameterType.IsValueType)
		{
			result = Invoke(m1, mb, new object[] { null });
			return true;
		}
		return false;
	}

	internal static object CallByName(MonoBehaviour mb, string name, object value)
	{
		object result;
		if (!TryCall(mb, name, value, out result))
			Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
		return result;
	}

	internal static bool SendMessageTo(GameObject go, string name, object value)
	{
		if (go._destroyed || !go.activeInHierarchy) return false;
		bool received = false;
		foreach (Component c in go._components.ToArray())
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb._destroyed) continue;
			object r;
			if (TryCall(mb, name, value, out r))
			{
				received = true;
				if (r is System.Collections.IEnumerator routine && !mb._destroyed) Scheduler.Start(mb, routine, null);
			}
		}
		return received;
	}

	internal static void WakeBehaviour(MonoBehaviour mb)
	{
		if (mb._destroyed) return;
		GameObject go = mb.gameObject;
		if (go._dormant || !go.activeInHierarchy) return;
		if (!mb._awake)
		{
			mb._awake = true;
			CallMessage(mb, "Awake");
		}
		if (!mb._destroyed && mb._enabled && !mb._live && go.activeInHierarchy)
		{
			mb._live = true;
			CallMessage(mb, "OnEnable");
		}
	}

	internal static void WakeObject(GameObject go)
	{
		foreach (Component c in go._components.ToArray())
		{
			if (go._destroyed || !go.activeInHierarchy) return;
			if (c is MonoBehaviour mb) WakeBehaviour(mb);
		}
	}

	internal static void ActivateHierarchy(GameObject go)
	{
		if (go._destroyed || go._dormant || !go.activeInHierarchy) return;
		WakeObject(go);
		foreach (Transform child in go._transform._children.ToArray())
			if (child.gameObject._activeSelf) ActivateHierarchy(child.gameObject);
	}

	internal static void DeactivateHierarchy(GameObject go)
	{
		if (go._destroyed || go._dormant) return;
		foreach (Component c in go._components.ToArray())
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb._destroyed) continue;
			if (mb._live)
			{
				mb._live = false;
				CallMessage(mb, "OnDisable");
			}
			Scheduler.StopAll(mb);
		}
		foreach (Transform child in go._transform._children.ToArray())
			DeactivateHierarchy(child.gameObject);
	}

	internal static void EnabledChanged(MonoBehaviour mb)
	{
		GameObject go = mb.gameObject;
		if (mb._destroyed || ReferenceEquals(go, null) || go._dormant) return;
		if (mb._enabled) WakeBehaviour(mb);
		else if (mb._live)
		{
			mb._live = false;
			CallMessage(mb, "OnDisable");
		}
	}

	internal static void Attach(GameObject go, Component c)
	{
		c._gameObject = go;
		go._components.Add(c);
		MonoBehaviour mb = c as MonoBehaviour;
		if (mb == null) return;
		if (!go._isPrefab) _behaviours.Add(mb);
		if (!go._dormant && go.activeInHierarchy) WakeBehaviour(mb);
	}

	internal static RectTransform ReplaceWithRectTransform(GameObject go)
	{
		Transform old = go._transform;
		RectTransform rt = new RectTransform();
		rt._gameObject = go;
		rt._localPosition = old._localPosition;
		rt._localRotation = old._localRotation;
		rt._localScale = old._localScale;
		if (!ReferenceEquals(old._parent, null))
		{
			List<Transform> siblings = old._parent._children;
			siblings[siblings.IndexOf(old)] = rt;
			rt._parent = old._parent;
		}
		rt._children = old._children;
		foreach (Transform child in rt._children) child._parent = rt;
		old._children = new List<Transform>();
		old._parent = null;
		go._components[0] = rt;
		go._transform = rt;
		old._destroyed = true;
		return rt;
	}

	internal static IEnumerable<Type> RequiredComponents(Type type)
	{
		List<Type> list = new List<Type>();
		foreach (RequireComponent a in type.GetCustomAttributes(typeof(RequireComponent), true))
			if (a.m_Type0 != null && typeof(Component).IsAssignableFrom(a.m_Type0)) list.Add(a.m_Type0);
		return list;
	}

	internal static void FillSerializedDefaults(Component c) { Cloner.FillDefaults(c, c.GetType(), 0); }

	internal static void QueueDestroy(Object obj, float delay)
	{
		double due = delay <= 0f ? double.NegativeInfinity : Time.timeDouble + delay;
		_destroyQueue.Add(new KeyValuePair<Object, double>(obj, due));
	}

	private static void ProcessDestroys()
	{
		for (int round = 0; round < 100; round++)
		{
			double now = Time.timeDouble + 1e-5;
			List<Object> due = new List<Object>();
			List<KeyValuePair<Object, double>> keep = new List<KeyValuePair<Object, double>>();
			foreach (var e in _destroyQueue)
			{
				if (e.Key._destroyed) continue;
				if (e.Value <= now) due.Add(e.Key); else keep.Add(e);
			}
			_destroyQueue = keep;
			if (due.Count == 0) return;
			foreach (Object o in due) DestroyNow(o);
		}
	}

	internal static void DestroyNow(Object obj)
	{
		if (obj._destroyed) return;
		if (obj is GameObject go) DestroyGameObject(go);
		else if (obj is Transform t)
		{
			Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead (" + t.name + ").");
		}
		else if (obj is Component c) DestroyComponent(c);
		else obj._destroyed = true;
	}

	private static void Collect(GameObject go, List<GameObject> into)
	{
		into.Add(go);
		foreach (Transform child in go._transform._children) Collect(child.gameObject, into);
	}

	private static void DestroyGameObject(GameObject root)
	{
		if (root._destroyed) return;
		List<GameObject> all = new List<GameObject>();
		Collect(root, all);
		if (!root._dormant)
		{
			foreach (GameObject g in all)
				foreach (Component c in g._components.ToArray())
					if (c is MonoBehaviour mb && mb._live && !mb._destroyed)
					{
						mb._live = false;
						CallMessage(mb, "OnDisable");
					}
			foreach (GameObject g in all)
				foreach (Component c in g._components.ToArray())
					if (c is MonoBehaviour mb && mb._awake && !mb._destroyed)
						CallMessage(mb, "OnDestroy");
		}
		foreach (GameObject g in all)
		{
			foreach (Component c in g._components)
			{
				c._destroyed = true;
				if (c is MonoBehaviour mb) { mb._live = false; Scheduler.OwnerDestroyed(mb); }
			}
			g._destroyed = true;
		}
		root._transform.SetParentRaw(null);
		_scene.RemoveAll(g => g._destroyed);
		_prefabs.RemoveAll(g => g._destroyed);
		_behaviours.RemoveAll(b => b._destroyed);
	}

	private static void DestroyComponent(Component c)
	{
		GameObject go = c.gameObject;
		MonoBehaviour mb = c as MonoBehaviour;
		if (mb != null && !ReferenceEquals(go, null) && !go._dormant)
		{
			if (mb._live)
			{
				mb._live = false;
				CallMessage(mb, "OnDisable");
			}
			if (mb._awake && !mb._destroyed) CallMessage(mb, "OnDestroy");
		}
		c._destroyed = true;
		if (mb != null)
		{
			mb._live = false;
			Scheduler.OwnerDestroyed(mb);
			_behaviours.Remove(mb);
		}
		if (!ReferenceEquals(go, null)) go._components.Remove(c);
	}

	private static void CallStarts()
	{
		for (int round = 0; round < 10; round++)
		{
			bool any = false;
			foreach (MonoBehaviour mb in _behaviours.ToArray())
			{
				if (mb._destroyed || !mb._live || mb._started) continue;
				mb._started = true;
				any = true;
				CallMessage(mb, "Start");
			}
			if (!any) return;
		}
	}

	private static void CallAll(string message)
	{
		foreach (MonoBehaviour mb in _behaviours.ToArray())
		{
			if (mb._destroyed || !mb._live || !mb._started) continue;
			MethodInfo m = FindMethod(mb.GetType(), message, 0);
			if (m == null) continue;
			Invoke(m, mb, null);
		}
	}

	public static void Step()
	{
		if (_inFrame) throw new InvalidOperationException("Engine.Step called inside a frame");
		RunPendingScene();
		_inFrame = true;
		try
		{
			// Each frame advances game time by exactly 0.02 s times timeScale rather than by
			// elapsed real time as in Unity, so at timeScale 0.5 a frame adds 0.01 s.
			Time._frameCount++;
			float scale = Time.timeScale;
			Time._deltaTime = 0.02f * scale;
			Time.timeDouble += 0.02 * scale;
			if (scale > 0f)
			{
				// At most ten fixed steps run per frame and any backlog left is then dropped,
				// where Unity limits catch-up through Time.maximumDeltaTime.
				for (int guard = 0; guard < 10 && Time.fixedDouble + Time.fixedDeltaTime <= Time.timeDouble + 1e-6; guard++)
				{
					Time.fixedDouble += Time.fixedDeltaTime;
					Time._inFixedStep = true;
					try
					{
						CallStarts();
						CallAll("FixedUpdate");
						try { Physics.Simulate(Time.fixedDeltaTime); }
						catch (Exception e) { Report(e); }
						Scheduler.ResumeFixed();
					}
					finally { Time._inFixedStep = false; }
				}
				if (Time.fixedDouble + Time.fixedDeltaTime <= Time.timeDouble) Time.fixedDouble = Time.timeDouble;
			}
			CallStarts();
			CallAll("Update");
			Scheduler.RunInvokes();
			Scheduler.ResumeFrame();
			CallAll("LateUpdate");
			try { Input.EndFrame(); }
			catch (Exception e) { Report(e); }
			ProcessDestroys();
		}
		finally { _inFrame = false; }
		RunPendingScene();
	}

	public static void Wait(float seconds)
	{
		int n = (int)Math.Round(seconds / 0.02);
		for (int i = 0; i < n; i++) Step();
	}

	internal static void RequestScene(string name)
	{
		_pendingScene = name;
		// With no active scene and outside a frame or load, the scene loads within this call;
		// Unity's LoadScene always completes in a later frame.
		if (!_inFrame && !_inLoad && string.IsNullOrEmpty(SceneManager._activeName)) RunPendingScene();
	}

	private static void RunPendingScene()
	{
		for (int i = 0; i < 10 && _pendingScene != null && !_inLoad; i++)
		{
			string name = _pendingScene;
			_pendingScene = null;
			LoadSceneNow(name);
		}
	}

	private static void LoadSceneNow(string name)
	{
		Action<string> builder = SceneManager.GetBuilder(name);
		if (builder == null)
		{
			Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
			return;
		}
		_inLoad = true;
		try
		{
			Unload();
			SceneManager._activeName = name;
			_loading++;
			try { builder(name); }
			finally
			{
				_loading--;
				WakePending();
			}
		}
		finally { _inLoad = false; }
	}

	/// <summary>
	/// Ends the scene, as a scene load or the app closing does: every live object's OnDisable and OnDestroy run.
	/// </summary>
	public static void Unload()
	{
		foreach (GameObject go in SceneObjects())
			if (!go._destroyed && ReferenceEquals(go._transform._parent, null))
				DestroyGameObject(go);
		_destroyQueue.RemoveAll(e => e.Key._destroyed);
	}

	private static void WakePending()
	{
		List<GameObject> list = _pendingWake;
		_pendingWake = new List<GameObject>();
		foreach (GameObject go in list) go._dormant = false;
		foreach (GameObject go in list)
			if (!go._destroyed && go.activeInHierarchy) WakeObject(go);
	}

	internal static GameObject BuildPrefab(Func<GameObject> build)
	{
		_prefabMode++;
		try { return build(); }
		finally { _prefabMode--; }
	}

	public static void Reset()
	{
		foreach (GameObject go in _scene) Kill(go);
		foreach (GameObject go in _prefabs) Kill(go);
		_scene = new List<GameObject>();
		_prefabs = new List<GameObject>();
		_behaviours = new List<MonoBehaviour>();
		_pendingWake = new List<GameObject>();
		_destroyQueue = new List<KeyValuePair<Object, double>>();
		_pendingScene = null;
		_prefabMode = 0;
		_loading = 0;
		_inFrame = false;
		_inLoad = false;
		Scheduler.Clear();
		Time.Reset();
		SceneManager.ResetState();
		Resources.ResetState();
		PlayerPrefs.DropCache();
		Input.Reset();
		Physics.Reset();
		CnControls.CnInputManager.Reset();
		Random.InitState(0);
		Logged.Clear();
		QuitRequested = false;
	}

	private static void Kill(GameObject go)
	{
		go._destroyed = true;
		foreach (Component c in go._components)
		{
			c._destroyed = true;
			if (c is MonoBehaviour mb) mb._live = false;
		}
	}
}
