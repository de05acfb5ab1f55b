// Stand-in for Unity's Android bridge (UnityEngine.AndroidJavaClass): static calls are logged as plug-in calls.
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine;
public class AndroidJavaClass : IDisposable
{
	private readonly string className;

	public AndroidJavaClass(string className) { this.className = className; }

	public void CallStatic(string methodName, params object[] args)
	{
		string list = string.Join(", ", args.Select(a =>
			a == null ? "null" :
			a is string s ? "\"" + s + "\"" :
			a is bool b ? (b ? "true" : "false") :
			Convert.ToString(a, CultureInfo.InvariantCulture)));
		Debug.Log("[plugin] " + className + "." + methodName + "(" + list + ")");
	}

	// The stand-in holds no Java reference to release.
	public void Dispose() { }
}
