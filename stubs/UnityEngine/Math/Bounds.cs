// Stand-in for UnityEngine.Bounds: an axis-aligned box by center and extents.
using System;

namespace UnityEngine;
[Serializable]
public struct Bounds : IEquatable<Bounds>
{
	Vector3 m_Center;
	Vector3 m_Extents;

	public Bounds(Vector3 center, Vector3 size) { m_Center = center; m_Extents = size * 0.5F; }

	public Vector3 center { get { return m_Center; } set { m_Center = value; } }
	public Vector3 size { get { return m_Extents * 2.0F; } set { m_Extents = value * 0.5F; } }
	public Vector3 extents { get { return m_Extents; } set { m_Extents = value; } }
	public Vector3 min { get { return center - extents; } set { SetMinMax(value, max); } }
	public Vector3 max { get { return center + extents; } set { SetMinMax(min, value); } }

	public void SetMinMax(Vector3 min, Vector3 max)
	{
		extents = (max - min) * 0.5F;
		center = min + extents;
	}

	public void Encapsulate(Vector3 point) { SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point)); }
	public void Encapsulate(Bounds bounds)
	{
		Encapsulate(bounds.center - bounds.extents);
		Encapsulate(bounds.center + bounds.extents);
	}
	public void Expand(float amount)
	{
		amount *= .5f;
		extents += new Vector3(amount, amount, amount);
	}
	public void Expand(Vector3 amount) { extents += amount * .5f; }

	public bool Contains(Vector3 point)
	{
		Vector3 mn = min, mx = max;
		return point.x >= mn.x && point.x <= mx.x && point.y >= mn.y && point.y <= mx.y && point.z >= mn.z && point.z <= mx.z;
	}

	public bool Intersects(Bounds bounds)
	{
		Vector3 mn = min, mx = max, bmn = bounds.min, bmx = bounds.max;
		return (mn.x <= bmx.x) && (mx.x >= bmn.x) &&
			   (mn.y <= bmx.y) && (mx.y >= bmn.y) &&
			   (mn.z <= bmx.z) && (mx.z >= bmn.z);
	}

	public Vector3 ClosestPoint(Vector3 point)
	{
		Vector3 mn = min, mx = max;
		return new Vector3(Mathf.Clamp(point.x, mn.x, mx.x), Mathf.Clamp(point.y, mn.y, mx.y), Mathf.Clamp(point.z, mn.z, mx.z));
	}

	public float SqrDistance(Vector3 point) { return (ClosestPoint(point) - point).sqrMagnitude; }

	public bool IntersectRay(Ray ray)
	{
		float distance;
		return IntersectRay(ray, out distance);
	}

	public bool IntersectRay(Ray ray, out float distance)
	{
		Vector3 mn = min, mx = max, o = ray.origin, d = ray.direction;
		double tmin = double.NegativeInfinity, tmax = double.PositiveInfinity;
		for (int i = 0; i < 3; i++)
		{
			if (Math.Abs(d[i]) < 1e-12)
			{
				if (o[i] < mn[i] || o[i] > mx[i]) { distance = 0f; return false; }
			}
			else
			{
				double t1 = (mn[i] - o[i]) / (double)d[i];
				double t2 = (mx[i] - o[i]) / (double)d[i];
				if (t1 > t2) { double tmp = t1; t1 = t2; t2 = tmp; }
				if (t1 > tmin) tmin = t1;
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) { distance = 0f; return false; }
			}
		}
		if (tmax < 0) { distance = 0f; return false; }
		distance = tmin < 0 ? 0f : (float)tmin;
		return true;
	}

	public static bool operator ==(Bounds lhs, Bounds rhs) { return lhs.center == rhs.center && lhs.extents == rhs.extents; }
	public static bool operator !=(Bounds lhs, Bounds rhs) { return !(lhs == rhs); }
	public override bool Equals(object other) { return other is Bounds b && Equals(b); }
	public bool Equals(Bounds other) { return center.Equals(other.center) && extents.Equals(other.extents); }
	public override int GetHashCode() { return center.GetHashCode() ^ (extents.GetHashCode() << 2); }

	public override string ToString() { return "Center: " + m_Center + ", Extents: " + m_Extents; }
}
