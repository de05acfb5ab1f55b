// Stand-in for UnityEngine.RectTransformUtility and Canvas: treats a RectTransform as an axis-aligned screen rectangle at its world position.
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
}

public class Canvas : Behaviour { }
