// Stand-in for UnityEngine.Events: UnityEvent and UnityAction, invoking their runtime listeners in order.
using System.Collections.Generic;

namespace UnityEngine.Events;
public delegate void UnityAction<T0>(T0 arg0);

public class UnityEvent<T0>
{
	private readonly List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();

	public void AddListener(UnityAction<T0> call) { if (call != null) _calls.Add(call); }

	public void Invoke(T0 arg0)
	{
		foreach (UnityAction<T0> call in _calls.ToArray()) call(arg0);
	}
}
