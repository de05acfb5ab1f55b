// Stand-in for UnityEngine.Quaternion: Unity's rotations (left-handed, Euler order Z, X, Y).
using System;
using System.Globalization;

namespace UnityEngine;
[Serializable]
public struct Quaternion
{
	public float x;
	public float y;
	public float z;
	public float w;

	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

	public static Quaternion identity { get { return new Quaternion(0F, 0F, 0F, 1F); } }

	public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
	{
		return new Quaternion(
			lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
			lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
			lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
			lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
	}

	public static Vector3 operator *(Quaternion rotation, Vector3 point)
	{
		float x = rotation.x * 2F;
		float y = rotation.y * 2F;
		float z = rotation.z * 2F;
		float xx = rotation.x * x;
		float yy = rotation.y * y;
		float zz = rotation.z * z;
		float xy = rotation.x * y;
		float xz = rotation.x * z;
		float yz = rotation.y * z;
		float wx = rotation.w * x;
		float wy = rotation.w * y;
		float wz = rotation.w * z;

		Vector3 res;
		res.x = (1F - (yy + zz)) * point.x + (xy - wz) * point.y + (xz + wy) * point.z;
		res.y = (xy + wz) * point.x + (1F - (xx + zz)) * point.y + (yz - wx) * point.z;
		res.z = (xz - wy) * point.x + (yz + wx) * point.y + (1F - (xx + yy)) * point.z;
		return res;
	}

	private static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

	public static Quaternion Normalize(Quaternion q)
	{
		float mag = (float)Math.Sqrt(Dot(q, q));
		if (mag < Mathf.Epsilon) return identity;
		return new Quaternion(q.x / mag, q.y / mag, q.z / mag, q.w / mag);
	}

	public static Quaternion Inverse(Quaternion rotation)
	{
		float n = Dot(rotation, rotation);
		if (n < Mathf.Epsilon) return rotation;
		float inv = 1f / n;
		return new Quaternion(-rotation.x * inv, -rotation.y * inv, -rotation.z * inv, rotation.w * inv);
	}

	public static Quaternion AngleAxis(float angle, Vector3 axis)
	{
		float mag = axis.magnitude;
		if (mag < Vector3.kEpsilon) return identity;
		axis = axis / mag;
		double half = angle * Mathf.Deg2Rad * 0.5;
		float s = (float)Math.Sin(half);
		return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
	}

	public static Quaternion Euler(float x, float y, float z)
	{
		double hx = x * Mathf.Deg2Rad * 0.5, hy = y * Mathf.Deg2Rad * 0.5, hz = z * Mathf.Deg2Rad * 0.5;
		double sx = Math.Sin(hx), cx = Math.Cos(hx);
		double sy = Math.Sin(hy), cy = Math.Cos(hy);
		double sz = Math.Sin(hz), cz = Math.Cos(hz);
		// q = qY * qX * qZ
		double qx = cy * sx * cz + sy * cx * sz;
		double qy = sy * cx * cz - cy * sx * sz;
		double qz = cy * cx * sz - sy * sx * cz;
		double qw = cy * cx * cz + sy * sx * sz;
		return new Quaternion((float)qx, (float)qy, (float)qz, (float)qw);
	}
	public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

	static float NormalizeAngle(double deg)
	{
		deg %= 360.0;
		if (deg < 0) deg += 360.0;
		float f = (float)deg;
		if (f >= 360f) f = 0f;
		return f;
	}

	public Vector3 eulerAngles
	{
		get
		{
			double n = (double)x * x + (double)y * y + (double)z * z + (double)w * w;
			if (n < 1e-20) return Vector3.zero;
			double s = 2.0 / n;
			double qx = x, qy = y, qz = z, qw = w;
			double m00 = 1 - s * (qy * qy + qz * qz);
			double m02 = s * (qx * qz + qw * qy);
			double m10 = s * (qx * qy + qw * qz);
			double m11 = 1 - s * (qx * qx + qz * qz);
			double m12 = s * (qy * qz - qw * qx);
			double m20 = s * (qx * qz - qw * qy);
			double m22 = 1 - s * (qx * qx + qy * qy);

			double sinX = -m12;
			if (sinX > 1) sinX = 1;
			if (sinX < -1) sinX = -1;
			double ex, ey, ez;
			if (Math.Abs(sinX) < 0.9999995)
			{
				ex = Math.Asin(sinX);
				ey = Math.Atan2(m02, m22);
				ez = Math.Atan2(m10, m11);
			}
			else
			{
				ex = sinX > 0 ? Math.PI / 2 : -Math.PI / 2;
				ey = Math.Atan2(-m20, m00);
				ez = 0;
			}
			const double r2d = 180.0 / Math.PI;
			return new Vector3(NormalizeAngle(ex * r2d), NormalizeAngle(ey * r2d), NormalizeAngle(ez * r2d));
		}
		set { this = Euler(value); }
	}

	static Quaternion FromBasis(Vector3 xAxis, Vector3 yAxis, Vector3 zAxis)
	{
		double m00 = xAxis.x, m10 = xAxis.y, m20 = xAxis.z;
		double m01 = yAxis.x, m11 = yAxis.y, m21 = yAxis.z;
		double m02 = zAxis.x, m12 = zAxis.y, m22 = zAxis.z;
		double trace = m00 + m11 + m22;
		double qx, qy, qz, qw;
		if (trace > 0)
		{
			double s = Math.Sqrt(trace + 1.0) * 2;
			qw = 0.25 * s;
			qx = (m21 - m12) / s;
			qy = (m02 - m20) / s;
			qz = (m10 - m01) / s;
		}
		else if (m00 > m11 && m00 > m22)
		{
			double s = Math.Sqrt(1.0 + m00 - m11 - m22) * 2;
			qw = (m21 - m12) / s;
			qx = 0.25 * s;
			qy = (m01 + m10) / s;
			qz = (m02 + m20) / s;
		}
		else if (m11 > m22)
		{
			double s = Math.Sqrt(1.0 + m11 - m00 - m22) * 2;
			qw = (m02 - m20) / s;
			qx = (m01 + m10) / s;
			qy = 0.25 * s;
			qz = (m12 + m21) / s;
		}
		else
		{
			double s = Math.Sqrt(1.0 + m22 - m00 - m11) * 2;
			qw = (m10 - m01) / s;
			qx = (m02 + m20) / s;
			qy = (m12 + m21) / s;
			qz = 0.25 * s;
		}
		return Normalize(new Quaternion((float)qx, (float)qy, (float)qz, (float)qw));
	}

	public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }
	public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
	{
		// Returns identity silently here; Unity also logs a message that the look rotation viewing
		// vector is zero.
		if (forward.sqrMagnitude < Vector3.kEpsilon * Vector3.kEpsilon) return identity;
		Vector3 zAxis = forward.normalized;
		Vector3 xAxis = Vector3.Cross(upwards, zAxis);
		if (xAxis.sqrMagnitude < 1e-12f)
			return FromToRotation(Vector3.forward, zAxis);
		xAxis = xAxis.normalized;
		Vector3 yAxis = Vector3.Cross(zAxis, xAxis);
		return FromBasis(xAxis, yAxis, zAxis);
	}

	public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
	{
		float magF = fromDirection.magnitude, magT = toDirection.magnitude;
		if (magF < Vector3.kEpsilon || magT < Vector3.kEpsilon) return identity;
		Vector3 f = fromDirection / magF, t = toDirection / magT;
		float dot = Vector3.Dot(f, t);
		if (dot < -0.999999f)
		{
			Vector3 axis = Vector3.Cross(Vector3.right, f);
			if (axis.sqrMagnitude < 1e-6f) axis = Vector3.Cross(Vector3.up, f);
			return AngleAxis(180f, axis);
		}
		Vector3 c = Vector3.Cross(f, t);
		return Normalize(new Quaternion(c.x, c.y, c.z, 1f + dot));
	}

	public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
	{
		t = Mathf.Clamp01(t);
		if (Dot(a, b) < 0f) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
		Quaternion r = new Quaternion(
			a.x + (b.x - a.x) * t,
			a.y + (b.y - a.y) * t,
			a.z + (b.z - a.z) * t,
			a.w + (b.w - a.w) * t);
		return Normalize(r);
	}

	public override string ToString()
	{
		CultureInfo c = CultureInfo.InvariantCulture;
		return "(" + x.ToString("F1", c) + ", " + y.ToString("F1", c) + ", " + z.ToString("F1", c) + ", " + w.ToString("F1", c) + ")";
	}
}
