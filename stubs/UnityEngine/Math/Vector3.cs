// Stand-in for UnityEngine.Vector3: Unity's 3D vector with its operators and helpers.
using System;
using System.Globalization;

namespace UnityEngine;
[Serializable]
public struct Vector3 : IEquatable<Vector3>, IFormattable
{
	public const float kEpsilon = 0.00001F;
	public const float kEpsilonNormalSqrt = 1e-15F;

	public float x;
	public float y;
	public float z;

	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public Vector3(float x, float y) { this.x = x; this.y = y; z = 0F; }

	public float this[int index]
	{
		get
		{
			switch (index)
			{
				case 0: return x;
				case 1: return y;
				case 2: return z;
				default: throw new IndexOutOfRangeException("Invalid Vector3 index!");
			}
		}
		set
		{
			switch (index)
			{
				case 0: x = value; break;
				case 1: y = value; break;
				case 2: z = value; break;
				default: throw new IndexOutOfRangeException("Invalid Vector3 index!");
			}
		}
	}

	public void Set(float newX, float newY, float newZ) { x = newX; y = newY; z = newZ; }

	public static Vector3 zero { get { return new Vector3(0F, 0F, 0F); } }
	public static Vector3 one { get { return new Vector3(1F, 1F, 1F); } }
	public static Vector3 up { get { return new Vector3(0F, 1F, 0F); } }
	public static Vector3 down { get { return new Vector3(0F, -1F, 0F); } }
	public static Vector3 left { get { return new Vector3(-1F, 0F, 0F); } }
	public static Vector3 right { get { return new Vector3(1F, 0F, 0F); } }
	public static Vector3 forward { get { return new Vector3(0F, 0F, 1F); } }
	public static Vector3 back { get { return new Vector3(0F, 0F, -1F); } }
	public static Vector3 positiveInfinity { get { return new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity); } }
	public static Vector3 negativeInfinity { get { return new Vector3(float.NegativeInfinity, float.NegativeInfinity, float.NegativeInfinity); } }

	public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
	public float sqrMagnitude { get { return x * x + y * y + z * z; } }
	public Vector3 normalized { get { return Normalize(this); } }

	public static float Magnitude(Vector3 vector) { return vector.magnitude; }
	public static float SqrMagnitude(Vector3 vector) { return vector.sqrMagnitude; }

	public static Vector3 Normalize(Vector3 value)
	{
		float mag = value.magnitude;
		if (mag > kEpsilon) return value / mag;
		return zero;
	}
	public void Normalize() { this = Normalize(this); }

	public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
	{
		t = Mathf.Clamp01(t);
		return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
	}
	public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t)
	{
		return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
	}

	public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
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
		return SlerpUnclamped(a, b, Mathf.Clamp01(t));
	}
	public static Vector3 SlerpUnclamped(Vector3 a, Vector3 b, float t)
	{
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

	public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
	{
		return SmoothDamp(current, target, ref currentVelocity, smoothTime, Mathf.Infinity, Time.deltaTime);
	}
	public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime, float maxSpeed)
	{
		return SmoothDamp(current, target, ref currentVelocity, smoothTime, maxSpeed, Time.deltaTime);
	}
	public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
	{
		smoothTime = Mathf.Max(0.0001F, smoothTime);
		float omega = 2F / smoothTime;
		float x = omega * deltaTime;
		float exp = 1F / (1F + x + 0.48F * x * x + 0.235F * x * x * x);
		Vector3 change = current - target;
		Vector3 originalTo = target;
		float maxChange = maxSpeed * smoothTime;
		float maxChangeSq = maxChange * maxChange;
		float sqrmag = change.sqrMagnitude;
		if (sqrmag > maxChangeSq)
			change = change / (float)Math.Sqrt(sqrmag) * maxChange;
		target = current - change;
		Vector3 temp = (currentVelocity + omega * change) * deltaTime;
		currentVelocity = (currentVelocity - omega * temp) * exp;
		Vector3 output = target + (change + temp) * exp;
		if (Dot(originalTo - current, output - originalTo) > 0)
		{
			output = originalTo;
			currentVelocity = deltaTime > 0f ? (output - originalTo) / deltaTime : zero;
		}
		return output;
	}

	public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
	public void Scale(Vector3 scale) { x *= scale.x; y *= scale.y; z *= scale.z; }

	public static Vector3 Cross(Vector3 lhs, Vector3 rhs)
	{
		return new Vector3(
			lhs.y * rhs.z - lhs.z * rhs.y,
			lhs.z * rhs.x - lhs.x * rhs.z,
			lhs.x * rhs.y - lhs.y * rhs.x);
	}
	public static float Dot(Vector3 lhs, Vector3 rhs) { return lhs.x * rhs.x + lhs.y * rhs.y + lhs.z * rhs.z; }

	public static Vector3 Reflect(Vector3 inDirection, Vector3 inNormal)
	{
		float factor = -2F * Dot(inNormal, inDirection);
		return new Vector3(factor * inNormal.x + inDirection.x, factor * inNormal.y + inDirection.y, factor * inNormal.z + inDirection.z);
	}
	public static Vector3 Project(Vector3 vector, Vector3 onNormal)
	{
		float sqrMag = Dot(onNormal, onNormal);
		if (sqrMag < Mathf.Epsilon) return zero;
		return onNormal * Dot(vector, onNormal) / sqrMag;
	}
	public static Vector3 ProjectOnPlane(Vector3 vector, Vector3 planeNormal)
	{
		float sqrMag = Dot(planeNormal, planeNormal);
		if (sqrMag < Mathf.Epsilon) return vector;
		return vector - planeNormal * Dot(vector, planeNormal) / sqrMag;
	}

	public static float Angle(Vector3 from, Vector3 to)
	{
		float denominator = (float)Math.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
		if (denominator < kEpsilonNormalSqrt) return 0F;
		float dot = Mathf.Clamp(Dot(from, to) / denominator, -1F, 1F);
		return (float)Math.Acos(dot) * Mathf.Rad2Deg;
	}
	public static float SignedAngle(Vector3 from, Vector3 to, Vector3 axis)
	{
		float unsignedAngle = Angle(from, to);
		float sign = Mathf.Sign(Dot(axis, Cross(from, to)));
		return unsignedAngle * sign;
	}
	public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
	public static Vector3 ClampMagnitude(Vector3 vector, float maxLength)
	{
		float sqrmag = vector.sqrMagnitude;
		if (sqrmag > maxLength * maxLength)
		{
			float mag = (float)Math.Sqrt(sqrmag);
			return vector / mag * maxLength;
		}
		return vector;
	}
	public static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Min(a.z, b.z)); }
	public static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y), Mathf.Max(a.z, b.z)); }

	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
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

	public override string ToString() { return ToString(null, null); }
	public string ToString(string format) { return ToString(format, null); }
	public string ToString(string format, IFormatProvider formatProvider)
	{
		if (string.IsNullOrEmpty(format)) format = "F1";
		if (formatProvider == null) formatProvider = CultureInfo.InvariantCulture;
		return "(" + x.ToString(format, formatProvider) + ", " + y.ToString(format, formatProvider) + ", " + z.ToString(format, formatProvider) + ")";
	}
}
