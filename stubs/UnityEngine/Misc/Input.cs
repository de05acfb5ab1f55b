// Stand-in for UnityEngine.Input: values the host sets between frames (tilt, axes, key presses and releases).
using System.Collections.Generic;

namespace UnityEngine;
public static class Input
{
	private static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();
	private static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();
	private static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();
	private static readonly HashSet<KeyCode> _up = new HashSet<KeyCode>();

	public static Vector3 acceleration;
	public static Vector3 mousePosition;
	public static Vector2 mouseScrollDelta;
	public static bool multiTouchEnabled = true;
	public static bool compensateSensors = true;

	public static int touchCount { get { return 0; } }
	public static bool touchSupported { get { return false; } }
	public static bool anyKey { get { return _held.Count > 0; } }
	public static bool anyKeyDown { get { return _down.Count > 0; } }

	public static void SetAxis(string axisName, float value) { _axes[axisName] = value; }

	public static float GetAxis(string axisName)
	{
		float v;
		return _axes.TryGetValue(axisName, out v) ? v : 0f;
	}

	public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }

	public static void PressKey(KeyCode key)
	{
		if (_held.Add(key)) _down.Add(key);
	}

	public static void ReleaseKey(KeyCode key)
	{
		_held.Remove(key);
		_up.Add(key);
	}

	public static bool GetKey(KeyCode key) { return _held.Contains(key); }
	public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
	public static bool GetKeyUp(KeyCode key) { return _up.Contains(key); }

	public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
	public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
	public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

	public static void EndFrame()
	{
		_down.Clear();
		_up.Clear();
	}

	public static void Reset()
	{
		_axes.Clear();
		_held.Clear();
		_down.Clear();
		_up.Clear();
		acceleration = Vector3.zero;
		mousePosition = Vector3.zero;
		mouseScrollDelta = Vector2.zero;
	}
}
