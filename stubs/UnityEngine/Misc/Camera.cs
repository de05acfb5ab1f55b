// Stand-in for UnityEngine.Camera: perspective projection from its transform onto the Screen-sized view.
using System.Collections.Generic;

namespace UnityEngine;
public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

public class Camera : Behaviour
{
	public float depth;
	public float fieldOfView = 60f;
	public float nearClipPlane = 0.3f;
	public float farClipPlane = 1000f;
	public Rect rect = new Rect(0f, 0f, 1f, 1f);
	public bool orthographic;
	public float orthographicSize = 5f;
	public int cullingMask = -1;
	public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
	public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
	public bool useOcclusionCulling = true;
	public bool allowHDR;
	public bool allowMSAA = true;
	private float _aspect = -1f;

	public static Camera current;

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
			return first;
		}
	}

	public static Camera[] allCameras { get { return ActiveCameras().ToArray(); } }
	public static int allCamerasCount { get { return ActiveCameras().Count; } }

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

	public Rect pixelRect
	{
		get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
		set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
	}

	public int pixelWidth { get { return (int)(rect.width * Screen.width); } }
	public int pixelHeight { get { return (int)(rect.height * Screen.height); } }

	public float aspect
	{
		get { return _aspect > 0f ? _aspect : (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f); }
		set { _aspect = value; }
	}

	public void ResetAspect() { _aspect = -1f; }

	public Vector3 WorldToViewportPoint(Vector3 position)
	{
		Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
		float z = local.z;
		float vx, vy;
		if (orthographic)
		{
			vx = local.x / (orthographicSize * aspect);
			vy = local.y / orthographicSize;
		}
		else
		{
			float f = 1f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f);
			float w = Mathf.Abs(z) < 1e-7f ? (z < 0f ? -1e-7f : 1e-7f) : z;
			vx = local.x * f / aspect / w;
			vy = local.y * f / w;
		}
		return new Vector3((vx + 1f) * 0.5f, (vy + 1f) * 0.5f, z);
	}

	public Vector3 ViewportToScreenPoint(Vector3 position)
	{
		Rect r = pixelRect;
		return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
	}

	public Vector3 ScreenToViewportPoint(Vector3 position)
	{
		Rect r = pixelRect;
		return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
	}

	public Vector3 WorldToScreenPoint(Vector3 position)
	{
		return ViewportToScreenPoint(WorldToViewportPoint(position));
	}

	public Vector3 ViewportToWorldPoint(Vector3 position)
	{
		float vx = position.x * 2f - 1f, vy = position.y * 2f - 1f, z = position.z;
		Vector3 local;
		if (orthographic)
		{
			local = new Vector3(vx * orthographicSize * aspect, vy * orthographicSize, z);
		}
		else
		{
			float t = Mathf.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f);
			local = new Vector3(vx * t * aspect * z, vy * t * z, z);
		}
		return transform.position + transform.rotation * local;
	}

	public Vector3 ScreenToWorldPoint(Vector3 position)
	{
		return ViewportToWorldPoint(ScreenToViewportPoint(position));
	}

	public Ray ViewportPointToRay(Vector3 position)
	{
		Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
		Vector3 far = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
		return new Ray(near, (far - near).normalized);
	}

	public Ray ScreenPointToRay(Vector3 position)
	{
		return ViewportPointToRay(ScreenToViewportPoint(position));
	}

	public void Render() { }
}
