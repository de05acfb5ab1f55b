// Stand-in for UnityEngine.Vector2: Unity's 2D vector, convertible to and from Vector3.
using System;
using System.Globalization;

namespace UnityEngine;
[Serializable]
public struct Vector2 : IEquatable<Vector2>
{
	public const float kEpsilon = 0.00001F;

	public float x;
	public float y;

	public Vector2(float x, float y) { this.x = x; this.y = y; }

	public static Vector2 zero { get { return new Vector2(0F, 0F); } }
	public static Vector2 one { get { return new Vector2(1F, 1F); } }

	public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
	public float sqrMagnitude { get { return x * x + y * y; } }
	public Vector2 normalized
	{
		get
		{
			float mag = magnitude;
			return mag > kEpsilon ? this / mag : zero;
		}
	}

	public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
	/// <summary>
	/// Unity's Vector2 also has unary minus and component-wise * and / between two Vector2 values;
	/// this stub has only the operators below, so those forms do not compile.
	/// </summary>
	public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
	public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
	public static Vector2 operator *(float d, Vector2 a) { return new Vector2(a.x * d, a.y * d); }
	public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
	public static bool operator ==(Vector2 lhs, Vector2 rhs)
	{
		float diffx = lhs.x - rhs.x, diffy = lhs.y - rhs.y;
		return (diffx * diffx + diffy * diffy) < kEpsilon * kEpsilon;
	}
	public static bool operator !=(Vector2 lhs, Vector2 rhs) { return !(lhs == rhs); }

	public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

	public override bool Equals(object other) { return other is Vector2 v && Equals(v); }
	public bool Equals(Vector2 other) { return x == other.x && y == other.y; }
	public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }

	public override string ToString()
	{
		CultureInfo c = CultureInfo.InvariantCulture;
		return "(" + x.ToString("F1", c) + ", " + y.ToString("F1", c) + ")";
	}
}
