// Stand-in for UnityEngine.Camera: perspective projection from its transform onto the Screen-sized view.
using System.Collections.Generic;

namespace UnityEngine;
public class Camera : Behaviour
{
	/// <summary>
	/// Fixed here; Unity's fieldOfView is settable, 60 by default.
	/// </summary>
	private const float FieldOfView = 60f;

	public float depth;

	public static Camera main
	{
		get
		{
			Camera first = null;
			foreach (Camera c in ActiveCameras())
			{
				if (c.gameObject.tag == "MainCamera") return c;
				if (first == null) first = c;
			}
			// Unity returns null when no camera is tagged MainCamera; this falls back to the
			// first.
			return first;
		}
	}

	private static List<Camera> ActiveCameras()
	{
		List<Camera> list = new List<Camera>();
		foreach (GameObject go in new List<GameObject>(Engine.Objects))
		{
			if (go == null || !go.activeInHierarchy) continue;
			foreach (Camera c in go.GetComponents<Camera>())
			{
				if (c != null && c.enabled) list.Add(c);
			}
		}
		return list;
	}

	public int pixelWidth { get { return Screen.width; } }
	public int pixelHeight { get { return Screen.height; } }

	private float aspect { get { return pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; } }

	private Vector3 WorldToViewportPoint(Vector3 position)
	{
		Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
		float z = local.z;
		float f = 1f / Mathf.Tan(FieldOfView * Mathf.Deg2Rad * 0.5f);
		float w = Mathf.Abs(z) < 1e-7f ? (z < 0f ? -1e-7f : 1e-7f) : z;
		float vx = local.x * f / aspect / w;
		float vy = local.y * f / w;
		return new Vector3((vx + 1f) * 0.5f, (vy + 1f) * 0.5f, z);
	}

	public Vector3 WorldToScreenPoint(Vector3 position)
	{
		Vector3 v = WorldToViewportPoint(position);
		return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
	}
}
