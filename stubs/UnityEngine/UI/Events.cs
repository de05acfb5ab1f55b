// Stand-in for UnityEngine.Events: UnityEvent and UnityAction, invoking their runtime listeners in order.
using System.Collections.Generic;

namespace UnityEngine.Events;
public delegate void UnityAction();
public delegate void UnityAction<T0>(T0 arg0);
public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

public abstract class UnityEventBase
{
	public abstract void RemoveAllListeners();
	public int GetPersistentEventCount() { return 0; }
	public string GetPersistentMethodName(int index) { return ""; }
}

public class UnityEvent : UnityEventBase
{
	private readonly List<UnityAction> _calls = new List<UnityAction>();

	public void AddListener(UnityAction call) { if (call != null) _calls.Add(call); }
	public void RemoveListener(UnityAction call) { _calls.Remove(call); }
	public override void RemoveAllListeners() { _calls.Clear(); }
	public int listenerCount { get { return _calls.Count; } }

	public void Invoke()
	{
		foreach (UnityAction call in _calls.ToArray()) call();
	}
}

public class UnityEvent<T0> : UnityEventBase
{
	private readonly List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();

	public void AddListener(UnityAction<T0> call) { if (call != null) _calls.Add(call); }
	public void RemoveListener(UnityAction<T0> call) { _calls.Remove(call); }
	public override void RemoveAllListeners() { _calls.Clear(); }
	public int listenerCount { get { return _calls.Count; } }

	public void Invoke(T0 arg0)
	{
		foreach (UnityAction<T0> call in _calls.ToArray()) call(arg0);
	}
}

public class UnityEvent<T0, T1> : UnityEventBase
{
	private readonly List<UnityAction<T0, T1>> _calls = new List<UnityAction<T0, T1>>();

	public void AddListener(UnityAction<T0, T1> call) { if (call != null) _calls.Add(call); }
	public void RemoveListener(UnityAction<T0, T1> call) { _calls.Remove(call); }
	public override void RemoveAllListeners() { _calls.Clear(); }

	public void Invoke(T0 arg0, T1 arg1)
	{
		foreach (UnityAction<T0, T1> call in _calls.ToArray()) call(arg0, arg1);
	}
}
