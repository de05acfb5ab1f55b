// Stand-in for Unity's Android bridge (UnityEngine.AndroidJavaClass/AndroidJavaObject): static calls are logged as plug-in calls.
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine;
public class AndroidJavaObject : IDisposable
{
	public string className { get; private set; }

	public AndroidJavaObject(string className, params object[] args) { this.className = className; }

	internal static string FormatArgs(object[] args)
	{
		if (args == null) return "";
		return string.Join(", ", args.Select(a =>
			a == null ? "null" :
			a is string s ? "\"" + s + "\"" :
			a is bool b ? (b ? "true" : "false") :
			Convert.ToString(a, CultureInfo.InvariantCulture)));
	}

	void LogCall(string methodName, object[] args)
	{
		Debug.Log("[plugin] " + className + "." + methodName + "(" + FormatArgs(args) + ")");
	}

	public void Call(string methodName, params object[] args) { LogCall(methodName, args); }
	public ReturnType Call<ReturnType>(string methodName, params object[] args) { LogCall(methodName, args); return default(ReturnType); }
	public void CallStatic(string methodName, params object[] args) { LogCall(methodName, args); }
	public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { LogCall(methodName, args); return default(ReturnType); }
	public FieldType GetStatic<FieldType>(string fieldName) { return default(FieldType); }

	public void Dispose() { }
}

public class AndroidJavaClass : AndroidJavaObject
{
	public AndroidJavaClass(string className) : base(className) { }
}
