// Stand-in for UnityEngine.Vector3: Unity's 3D vector with its operators and helpers.
using System;
using System.Globalization;

namespace UnityEngine;
[Serializable]
public struct Vector3 : IEquatable<Vector3>
{
	public const float kEpsilon = 0.00001F;

	public float x;
	public float y;
	public float z;

	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public Vector3(float x, float y) { this.x = x; this.y = y; z = 0F; }

	public static Vector3 zero { get { return new Vector3(0F, 0F, 0F); } }
	public static Vector3 one { get { return new Vector3(1F, 1F, 1F); } }
	public static Vector3 up { get { return new Vector3(0F, 1F, 0F); } }
	public static Vector3 right { get { return new Vector3(1F, 0F, 0F); } }
	public static Vector3 forward { get { return new Vector3(0F, 0F, 1F); } }
	public static Vector3 back { get { return new Vector3(0F, 0F, -1F); } }

	public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
	public float sqrMagnitude { get { return x * x + y * y + z * z; } }
	public Vector3 normalized { get { return Normalize(this); } }

	public static Vector3 Normalize(Vector3 value)
	{
		float mag = value.magnitude;
		if (mag > kEpsilon) return value / mag;
		return zero;
	}
	public void Normalize() { this = Normalize(this); }

	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return LerpUnclamped(a, b, Mathf.Clamp01(t)); }
	/// <summary>
	/// In Unity LerpUnclamped is public; here it is private, so game code can reach it only through
	/// Lerp or Slerp.
	/// </summary>
	private static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t)
	{
		return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
	}

	/// <summary>
	/// In Unity MoveTowards is public; here it is private, and only RotateTowards calls it, when
	/// either vector is shorter than kEpsilon.
	/// </summary>
	private static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
	{
		Vector3 d = target - current;
		float sqdist = d.sqrMagnitude;
		if (sqdist == 0 || (maxDistanceDelta >= 0 && sqdist <= maxDistanceDelta * maxDistanceDelta)) return target;
		float dist = (float)Math.Sqrt(sqdist);
		return current + d / dist * maxDistanceDelta;
	}

	static Vector3 AnyOrthogonal(Vector3 n)
	{
		Vector3 o = Cross(n, right);
		if (o.sqrMagnitude < 1e-6f) o = Cross(n, up);
		return o.normalized;
	}

	static Vector3 RotateDirection(Vector3 from, Vector3 to, float angle)
	{
		float dot = Mathf.Clamp(Dot(from, to), -1f, 1f);
		Vector3 rel = to - from * dot;
		if (rel.sqrMagnitude < 1e-12f)
		{
			if (dot > 0f) return from;
			rel = AnyOrthogonal(from);
		}
		else rel = rel.normalized;
		return from * (float)Math.Cos(angle) + rel * (float)Math.Sin(angle);
	}

	public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
	{
		t = Mathf.Clamp01(t);
		float magA = a.magnitude, magB = b.magnitude;
		if (magA < kEpsilon || magB < kEpsilon) return LerpUnclamped(a, b, t);
		Vector3 na = a / magA, nb = b / magB;
		float angle = (float)Math.Acos(Mathf.Clamp(Dot(na, nb), -1f, 1f));
		Vector3 dir = RotateDirection(na, nb, angle * t);
		return dir * (magA + (magB - magA) * t);
	}

	public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
	{
		float magC = current.magnitude, magT = target.magnitude;
		if (magC < kEpsilon || magT < kEpsilon) return MoveTowards(current, target, maxMagnitudeDelta);
		Vector3 nc = current / magC, nt = target / magT;
		float angle = (float)Math.Acos(Mathf.Clamp(Dot(nc, nt), -1f, 1f));
		float step = Math.Min(angle, maxRadiansDelta);
		if (step < -((float)Math.PI - angle)) step = -((float)Math.PI - angle);
		Vector3 dir = angle < 1e-6f && step >= 0f ? nt : RotateDirection(nc, nt, step);
		float mag = Mathf.MoveTowards(magC, magT, maxMagnitudeDelta);
		return dir * mag;
	}

	public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

	public static Vector3 Cross(Vector3 lhs, Vector3 rhs)
	{
		return new Vector3(
			lhs.y * rhs.z - lhs.z * rhs.y,
			lhs.z * rhs.x - lhs.x * rhs.z,
			lhs.x * rhs.y - lhs.y * rhs.x);
	}
	public static float Dot(Vector3 lhs, Vector3 rhs) { return lhs.x * rhs.x + lhs.y * rhs.y + lhs.z * rhs.z; }

	public static float Angle(Vector3 from, Vector3 to)
	{
		float denominator = (float)Math.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
		if (denominator < 1e-15F) return 0F;
		float dot = Mathf.Clamp(Dot(from, to) / denominator, -1F, 1F);
		return (float)Math.Acos(dot) * Mathf.Rad2Deg;
	}

	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
	/// <summary>
	/// Unity also declares float * Vector3; this stub has only the Vector3 * float order, so an
	/// expression such as 2f * v does not compile against it.
	/// </summary>
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
	public static bool operator ==(Vector3 lhs, Vector3 rhs)
	{
		float dx = lhs.x - rhs.x, dy = lhs.y - rhs.y, dz = lhs.z - rhs.z;
		return dx * dx + dy * dy + dz * dz < kEpsilon * kEpsilon;
	}
	public static bool operator !=(Vector3 lhs, Vector3 rhs) { return !(lhs == rhs); }

	public override bool Equals(object other) { return other is Vector3 v && Equals(v); }
	public bool Equals(Vector3 other) { return x == other.x && y == other.y && z == other.z; }
	public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }

	public override string ToString()
	{
		CultureInfo c = CultureInfo.InvariantCulture;
		return "(" + x.ToString("F1", c) + ", " + y.ToString("F1", c) + ", " + z.ToString("F1", c) + ")";
	}
}
