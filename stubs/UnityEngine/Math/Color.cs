// Stand-in for UnityEngine.Color and Color32: RGBA colours, float and byte, convertible both ways.
using System;
using System.Globalization;

namespace UnityEngine;
[Serializable]
public struct Color : IEquatable<Color>, IFormattable
{
	public float r;
	public float g;
	public float b;
	public float a;

	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1.0F; }

	public static Color red { get { return new Color(1F, 0F, 0F, 1F); } }
	public static Color green { get { return new Color(0F, 1F, 0F, 1F); } }
	public static Color blue { get { return new Color(0F, 0F, 1F, 1F); } }
	public static Color white { get { return new Color(1F, 1F, 1F, 1F); } }
	public static Color black { get { return new Color(0F, 0F, 0F, 1F); } }
	public static Color yellow { get { return new Color(1F, 235F / 255F, 4F / 255F, 1F); } }
	public static Color cyan { get { return new Color(0F, 1F, 1F, 1F); } }
	public static Color magenta { get { return new Color(1F, 0F, 1F, 1F); } }
	public static Color gray { get { return new Color(.5F, .5F, .5F, 1F); } }
	public static Color grey { get { return new Color(.5F, .5F, .5F, 1F); } }
	public static Color clear { get { return new Color(0F, 0F, 0F, 0F); } }

	public float grayscale { get { return 0.299F * r + 0.587F * g + 0.114F * b; } }
	public float maxColorComponent { get { return Mathf.Max(Mathf.Max(r, g), b); } }

	public float this[int index]
	{
		get
		{
			switch (index)
			{
				case 0: return r;
				case 1: return g;
				case 2: return b;
				case 3: return a;
				default: throw new IndexOutOfRangeException("Invalid Color index(" + index + ")!");
			}
		}
		set
		{
			switch (index)
			{
				case 0: r = value; break;
				case 1: g = value; break;
				case 2: b = value; break;
				case 3: a = value; break;
				default: throw new IndexOutOfRangeException("Invalid Color index(" + index + ")!");
			}
		}
	}

	public static Color Lerp(Color a, Color b, float t) { return LerpUnclamped(a, b, Mathf.Clamp01(t)); }
	public static Color LerpUnclamped(Color a, Color b, float t)
	{
		return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
	}

	public static Color operator +(Color a, Color b) { return new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a); }
	public static Color operator -(Color a, Color b) { return new Color(a.r - b.r, a.g - b.g, a.b - b.b, a.a - b.a); }
	public static Color operator *(Color a, Color b) { return new Color(a.r * b.r, a.g * b.g, a.b * b.b, a.a * b.a); }
	public static Color operator *(Color a, float b) { return new Color(a.r * b, a.g * b, a.b * b, a.a * b); }
	public static Color operator *(float b, Color a) { return new Color(a.r * b, a.g * b, a.b * b, a.a * b); }
	public static Color operator /(Color a, float b) { return new Color(a.r / b, a.g / b, a.b / b, a.a / b); }
	public static bool operator ==(Color lhs, Color rhs)
	{
		float dr = lhs.r - rhs.r, dg = lhs.g - rhs.g, db = lhs.b - rhs.b, da = lhs.a - rhs.a;
		return dr * dr + dg * dg + db * db + da * da < 9.99999944E-11f;
	}
	public static bool operator !=(Color lhs, Color rhs) { return !(lhs == rhs); }

	public override bool Equals(object other) { return other is Color c && Equals(c); }
	public bool Equals(Color other) { return r == other.r && g == other.g && b == other.b && a == other.a; }
	public override int GetHashCode() { return r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1); }

	public override string ToString() { return ToString(null, null); }
	public string ToString(string format) { return ToString(format, null); }
	public string ToString(string format, IFormatProvider formatProvider)
	{
		if (string.IsNullOrEmpty(format)) format = "F3";
		if (formatProvider == null) formatProvider = CultureInfo.InvariantCulture;
		return "RGBA(" + r.ToString(format, formatProvider) + ", " + g.ToString(format, formatProvider) + ", " + b.ToString(format, formatProvider) + ", " + a.ToString(format, formatProvider) + ")";
	}
}

[Serializable]
public struct Color32 : IFormattable
{
	public byte r;
	public byte g;
	public byte b;
	public byte a;

	public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

	static byte ToByte(float f) { return (byte)Math.Round(Mathf.Clamp01(f) * 255f); }

	public static implicit operator Color32(Color c) { return new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a)); }
	public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }

	public static Color32 Lerp(Color32 a, Color32 b, float t) { return LerpUnclamped(a, b, Mathf.Clamp01(t)); }
	public static Color32 LerpUnclamped(Color32 a, Color32 b, float t)
	{
		return new Color32(
			(byte)(a.r + (b.r - a.r) * t),
			(byte)(a.g + (b.g - a.g) * t),
			(byte)(a.b + (b.b - a.b) * t),
			(byte)(a.a + (b.a - a.a) * t));
	}

	public override string ToString() { return ToString(null, null); }
	public string ToString(string format) { return ToString(format, null); }
	public string ToString(string format, IFormatProvider formatProvider)
	{
		if (formatProvider == null) formatProvider = CultureInfo.InvariantCulture;
		return "RGBA(" + r.ToString(format, formatProvider) + ", " + g.ToString(format, formatProvider) + ", " + b.ToString(format, formatProvider) + ", " + a.ToString(format, formatProvider) + ")";
	}
}
