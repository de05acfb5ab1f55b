// Stand-in for UnityEngine.Input: values the host sets between frames (tilt, key releases).
using System.Collections.Generic;

namespace UnityEngine;
public static class Input
{
	private static readonly HashSet<KeyCode> _up = new HashSet<KeyCode>();

	public static Vector3 acceleration;

	public static float GetAxis(string axisName) { return 0f; }

	public static void ReleaseKey(KeyCode key) { _up.Add(key); }

	public static bool GetKeyUp(KeyCode key) { return _up.Contains(key); }

	public static void EndFrame() { _up.Clear(); }

	public static void Reset()
	{
		_up.Clear();
		acceleration = Vector3.zero;
	}
}
