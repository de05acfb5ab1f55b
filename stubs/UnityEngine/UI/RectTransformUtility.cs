// Stand-in for UnityEngine.RectTransformUtility: treats a RectTransform as an axis-aligned screen rectangle at its world position.
namespace UnityEngine;
public static class RectTransformUtility
{
	public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
	{
		localPoint = Vector2.zero;
		if (rect == null) return false;
		Vector3 p = rect.position;
		Vector3 s = rect.lossyScale;
		float sx = Mathf.Abs(s.x) > 1e-9f ? s.x : 1f;
		float sy = Mathf.Abs(s.y) > 1e-9f ? s.y : 1f;
		localPoint = new Vector2((screenPoint.x - p.x) / sx, (screenPoint.y - p.y) / sy);
		return true;
	}

	public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
	{
		worldPoint = Vector3.zero;
		if (rect == null) return false;
		worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
		return true;
	}

	public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
	{
		return RectangleContainsScreenPoint(rect, screenPoint, null);
	}

	public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
	{
		Vector2 local;
		return ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out local) && rect.rect.Contains(local);
	}

	public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
	{
		if (cam == null) return new Vector2(worldPoint.x, worldPoint.y);
		Vector3 p = cam.WorldToScreenPoint(worldPoint);
		return new Vector2(p.x, p.y);
	}

	public static Vector2 PixelAdjustPoint(Vector2 point, Transform elementTransform, Canvas canvas) { return point; }
}

public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

public class Canvas : Behaviour
{
	public RenderMode renderMode;
	public Camera worldCamera;
	public float scaleFactor = 1f;
	public int sortingOrder;
	public bool overrideSorting;
	public float planeDistance = 100f;
}
