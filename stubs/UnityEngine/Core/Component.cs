// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: messages by name, coroutines and invokes.
using System.Collections;

namespace UnityEngine;
public class Component : Object
{
	internal GameObject _gameObject;

	public GameObject gameObject { get { return _gameObject; } }
	public Transform transform { get { return ReferenceEquals(_gameObject, null) ? this as Transform : _gameObject._transform; } }

	internal override string GetNameCore() { return ReferenceEquals(_gameObject, null) ? _name : _gameObject.name; }
	internal override void SetNameCore(string value) { if (ReferenceEquals(_gameObject, null)) _name = value ?? ""; else _gameObject.name = value; }

	public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
	public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
	public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
	public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
	public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }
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
}

public class MonoBehaviour : Behaviour
{
	internal bool _awake;
	internal bool _live;
	internal bool _started;

	public Coroutine StartCoroutine(IEnumerator routine)
	{
		if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
		return Scheduler.Start(this, routine, null);
	}

	public Coroutine StartCoroutine(string methodName, object value)
	{
		object result = Engine.CallByName(this, methodName, value);
		IEnumerator routine = result as IEnumerator;
		if (routine == null)
		{
			Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
			return null;
		}
		return Scheduler.Start(this, routine, methodName);
	}

	public void StopCoroutine(IEnumerator routine) { Scheduler.Stop(this, routine); }
	public void StopCoroutine(string methodName) { Scheduler.Stop(this, methodName); }
	public void StopAllCoroutines() { Scheduler.StopAll(this); }

	/// <summary>
	/// Invoke goes through CallByName, which also calls a one-parameter method taking a reference
	/// type, passing null; Unity's Invoke calls only parameterless methods.
	/// </summary>
	public void Invoke(string methodName, float time) { Scheduler.AddInvoke(this, methodName, time, -1f); }
	public void InvokeRepeating(string methodName, float time, float repeatRate) { Scheduler.AddInvoke(this, methodName, time, repeatRate); }
	public void CancelInvoke() { Scheduler.CancelInvoke(this); }
}
