// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: messages by name, coroutines and invokes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;
public class Component : Object
{
	internal GameObject _gameObject;

	public GameObject gameObject { get { return _gameObject; } }
	public Transform transform { get { return ReferenceEquals(_gameObject, null) ? this as Transform : _gameObject._transform; } }

	internal override string GetNameCore() { return ReferenceEquals(_gameObject, null) ? _name : _gameObject.name; }
	internal override void SetNameCore(string value) { if (ReferenceEquals(_gameObject, null)) _name = value ?? ""; else _gameObject.name = value; }

	public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }
	public bool CompareTag(string tag) { return _gameObject.CompareTag(tag); }

	public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
	public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
	public Component GetComponent(string type) { return _gameObject.GetComponent(type); }
	public bool TryGetComponent<T>(out T component) { return _gameObject.TryGetComponent(out component); }
	public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
	public void GetComponents<T>(List<T> results) { _gameObject.GetComponents(results); }
	public Component[] GetComponents(Type type) { return _gameObject.GetComponents(type); }
	public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
	public T GetComponentInChildren<T>(bool includeInactive) { return _gameObject.GetComponentInChildren<T>(includeInactive); }
	public Component GetComponentInChildren(Type type) { return _gameObject.GetComponentInChildren(type); }
	public Component GetComponentInChildren(Type type, bool includeInactive) { return _gameObject.GetComponentInChildren(type, includeInactive); }
	public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
	public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
	public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { _gameObject.GetComponentsInChildren(includeInactive, results); }
	public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return _gameObject.GetComponentsInChildren(type, includeInactive); }
	public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }
	public T GetComponentInParent<T>(bool includeInactive) { return _gameObject.GetComponentInParent<T>(includeInactive); }
	public Component GetComponentInParent(Type type) { return _gameObject.GetComponentInParent(type); }
	public T[] GetComponentsInParent<T>() { return _gameObject.GetComponentsInParent<T>(); }
	public T[] GetComponentsInParent<T>(bool includeInactive) { return _gameObject.GetComponentsInParent<T>(includeInactive); }

	public void SendMessage(string methodName) { _gameObject.SendMessage(methodName); }
	public void SendMessage(string methodName, object value) { _gameObject.SendMessage(methodName, value); }
	public void SendMessage(string methodName, SendMessageOptions options) { _gameObject.SendMessage(methodName, options); }
	public void SendMessage(string methodName, object value, SendMessageOptions options) { _gameObject.SendMessage(methodName, value, options); }
	public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { _gameObject.SendMessageUpwards(methodName, value, options); }
	public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { _gameObject.BroadcastMessage(methodName, parameter, options); }
	public void BroadcastMessage(string methodName, SendMessageOptions options) { _gameObject.BroadcastMessage(methodName, options); }
}

public class Behaviour : Component
{
	internal bool _enabled = true;

	public bool enabled
	{
		get { return _enabled; }
		set
		{
			if (_enabled == value) return;
			_enabled = value;
			if (this is MonoBehaviour mb) Engine.EnabledChanged(mb);
		}
	}

	public bool isActiveAndEnabled { get { return _enabled && !_destroyed && !ReferenceEquals(_gameObject, null) && _gameObject.activeInHierarchy; } }
}

public class MonoBehaviour : Behaviour
{
	internal bool _awake;
	internal bool _live;
	internal bool _started;

	public bool useGUILayout { get; set; } = true;

	public static void print(object message) { Debug.Log(message); }

	// ---- coroutines ----

	public Coroutine StartCoroutine(IEnumerator routine)
	{
		if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
		return Scheduler.Start(this, routine, null);
	}

	public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

	public Coroutine StartCoroutine(string methodName, object value)
	{
		object result = Engine.CallByName(this, methodName, value, value != null);
		IEnumerator routine = result as IEnumerator;
		if (routine == null)
		{
			Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
			return null;
		}
		return Scheduler.Start(this, routine, methodName);
	}

	public void StopCoroutine(IEnumerator routine) { Scheduler.Stop(this, routine); }
	public void StopCoroutine(Coroutine routine) { Scheduler.Stop(this, routine); }
	public void StopCoroutine(string methodName) { Scheduler.Stop(this, methodName); }
	public void StopAllCoroutines() { Scheduler.StopAll(this); }

	// ---- invokes ----

	public void Invoke(string methodName, float time) { Scheduler.AddInvoke(this, methodName, time, -1f); }
	public void InvokeRepeating(string methodName, float time, float repeatRate) { Scheduler.AddInvoke(this, methodName, time, repeatRate); }
	public void CancelInvoke() { Scheduler.CancelInvoke(this, null); }
	public void CancelInvoke(string methodName) { Scheduler.CancelInvoke(this, methodName); }
	public bool IsInvoking() { return Scheduler.IsInvoking(this, null); }
	public bool IsInvoking(string methodName) { return Scheduler.IsInvoking(this, methodName); }
}
