// Stand-in for Unity's coroutine and Invoke scheduler: yield instructions and their resumption points in a frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;
public class YieldInstruction { }

public sealed class WaitForSeconds : YieldInstruction
{
	internal float m_Seconds;
	public WaitForSeconds(float seconds) { m_Seconds = seconds; }
}

public sealed class WaitForFixedUpdate : YieldInstruction { }

public sealed class Coroutine : YieldInstruction
{
	internal enum Wait { None, NextFrame, Seconds, Fixed }

	internal MonoBehaviour owner;
	internal IEnumerator routine;
	internal string methodName;
	internal Wait wait;
	internal int waitFrame;
	internal double until;
	internal bool done;

	internal Coroutine() { }
}

internal static class Scheduler
{
	private sealed class InvokeEntry
	{
		public MonoBehaviour owner;
		public string name;
		public double due;
		public float repeat;
		public bool cancelled;
	}

	private static List<Coroutine> _coroutines = new List<Coroutine>();
	private static List<InvokeEntry> _invokes = new List<InvokeEntry>();
	private const double Eps = 1e-5;

	internal static void Clear()
	{
		foreach (Coroutine c in _coroutines) c.done = true;
		_coroutines = new List<Coroutine>();
		_invokes = new List<InvokeEntry>();
	}

	internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
	{
		if (owner._destroyed) return null;
		GameObject go = owner.gameObject;
		if (!ReferenceEquals(go, null) && !go.activeInHierarchy)
		{
			Debug.LogError("Coroutine couldn't be started because the the game object '" + go.name + "' is inactive!");
			return null;
		}
		Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
		_coroutines.Add(co);
		Advance(co);
		return co;
	}

	private static void Advance(Coroutine co)
	{
		if (co.done) return;
		bool more;
		try { more = co.routine.MoveNext(); }
		catch (Exception e) { Kill(co); Engine.Report(e); return; }
		if (co.done) return;
		if (!more) { Kill(co); return; }
		object y = co.routine.Current;
		co.waitFrame = Time.frameCount;
		if (y is WaitForSeconds ws) { co.wait = Coroutine.Wait.Seconds; co.until = Time.timeDouble + ws.m_Seconds; return; }
		if (y is WaitForFixedUpdate) { co.wait = Coroutine.Wait.Fixed; return; }
		// Any other yielded value, a Coroutine or CustomYieldInstruction included, resumes next
		// frame, where Unity waits until it is done.
		co.wait = Coroutine.Wait.NextFrame;
	}

	private static void Kill(Coroutine co)
	{
		co.done = true;
		_coroutines.Remove(co);
	}

	internal static void Stop(MonoBehaviour owner, IEnumerator routine)
	{
		foreach (Coroutine co in _coroutines.ToArray())
			if (ReferenceEquals(co.owner, owner) && ReferenceEquals(co.routine, routine)) Kill(co);
	}

	internal static void Stop(MonoBehaviour owner, string methodName)
	{
		string generated = "<" + methodName + ">d__";
		foreach (Coroutine co in _coroutines.ToArray())
		{
			if (!ReferenceEquals(co.owner, owner)) continue;
			// Unlike Unity, where a name stops only coroutines started by name, this also stops
			// ones started from an IEnumerator whose type name begins with the prefix built above.
			if (co.methodName == methodName || (co.methodName == null && co.routine.GetType().Name.StartsWith(generated, StringComparison.Ordinal)))
				Kill(co);
		}
	}

	internal static void StopAll(MonoBehaviour owner)
	{
		foreach (Coroutine co in _coroutines.ToArray())
			if (ReferenceEquals(co.owner, owner)) Kill(co);
	}

	private static bool OwnerOk(Coroutine co)
	{
		MonoBehaviour o = co.owner;
		if (o._destroyed || ReferenceEquals(o.gameObject, null) || !o.gameObject.activeInHierarchy) { Kill(co); return false; }
		return true;
	}

	internal static void ResumeFixed()
	{
		foreach (Coroutine co in _coroutines.ToArray())
		{
			if (co.done || co.wait != Coroutine.Wait.Fixed || !OwnerOk(co)) continue;
			co.wait = Coroutine.Wait.None;
			Advance(co);
		}
	}

	internal static void ResumeFrame()
	{
		int frame = Time.frameCount;
		double now = Time.timeDouble;
		foreach (Coroutine co in _coroutines.ToArray())
		{
			if (co.done || co.waitFrame >= frame) continue;
			bool go;
			switch (co.wait)
			{
				case Coroutine.Wait.NextFrame: go = true; break;
				case Coroutine.Wait.Seconds: go = now >= co.until - Eps; break;
				default: go = false; break;
			}
			if (!go || !OwnerOk(co)) continue;
			co.wait = Coroutine.Wait.None;
			Advance(co);
		}
	}

	internal static void AddInvoke(MonoBehaviour owner, string name, float delay, float repeat)
	{
		if (owner._destroyed) return;
		if (repeat == 0f) repeat = -1f;
		_invokes.Add(new InvokeEntry { owner = owner, name = name, due = Time.timeDouble + Math.Max(0f, delay), repeat = repeat });
	}

	internal static void CancelInvoke(MonoBehaviour owner)
	{
		foreach (InvokeEntry e in _invokes)
			if (ReferenceEquals(e.owner, owner)) e.cancelled = true;
		_invokes.RemoveAll(e => e.cancelled);
	}

	internal static void RunInvokes()
	{
		double now = Time.timeDouble;
		List<InvokeEntry> due = new List<InvokeEntry>();
		foreach (InvokeEntry e in _invokes)
			if (!e.cancelled && e.due <= now + Eps) due.Add(e);
		due.Sort((a, b) => a.due.CompareTo(b.due));
		foreach (InvokeEntry e in due)
		{
			if (e.cancelled) continue;
			if (e.owner._destroyed) { e.cancelled = true; continue; }
			if (e.repeat > 0f) e.due += e.repeat;
			else e.cancelled = true;
			Engine.CallByName(e.owner, e.name, null);
		}
		_invokes.RemoveAll(e => e.cancelled);
	}

	internal static void OwnerDestroyed(MonoBehaviour owner)
	{
		StopAll(owner);
		CancelInvoke(owner);
	}
}
