// Stand-in for UnityEngine.Rect: a 2D rectangle by position and size.
namespace UnityEngine;
public struct Rect
{
	float m_XMin;
	float m_YMin;
	float m_Width;
	float m_Height;

	public Rect(float x, float y, float width, float height) { m_XMin = x; m_YMin = y; m_Width = width; m_Height = height; }

	/// <summary>
	/// Read-only here; Unity's Rect lets these be set.
	/// </summary>
	public float x { get { return m_XMin; } }
	public float y { get { return m_YMin; } }
	public float width { get { return m_Width; } }
	public float height { get { return m_Height; } }

	public Vector2 size { get { return new Vector2(m_Width, m_Height); } }
	public Vector2 center { get { return new Vector2(x + m_Width / 2f, y + m_Height / 2f); } }
}
