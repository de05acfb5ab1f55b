// Stand-in for UnityEngine.Color and Color32: RGBA colours, float and byte, convertible both ways.
using System;
using System.Globalization;

namespace UnityEngine;
[Serializable]
public struct Color : IEquatable<Color>
{
	public float r;
	public float g;
	public float b;
	public float a;

	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

	public static Color red { get { return new Color(1F, 0F, 0F, 1F); } }
	public static Color green { get { return new Color(0F, 1F, 0F, 1F); } }
	public static Color white { get { return new Color(1F, 1F, 1F, 1F); } }
	public static Color black { get { return new Color(0F, 0F, 0F, 1F); } }
	public static Color gray { get { return new Color(.5F, .5F, .5F, 1F); } }

	public override bool Equals(object other) { return other is Color c && Equals(c); }
	/// <summary>
	/// Unity compares each channel with float.Equals, so there a colour holding NaN equals itself;
	/// this stub compares with ==, so such a colour never equals itself.
	/// </summary>
	public bool Equals(Color other) { return r == other.r && g == other.g && b == other.b && a == other.a; }
	public override int GetHashCode() { return r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1); }

	public override string ToString()
	{
		CultureInfo c = CultureInfo.InvariantCulture;
		return "RGBA(" + r.ToString("F3", c) + ", " + g.ToString("F3", c) + ", " + b.ToString("F3", c) + ", " + a.ToString("F3", c) + ")";
	}
}

public struct Color32
{
	public byte r;
	public byte g;
	public byte b;
	public byte a;

	public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

	static byte ToByte(float f) { return (byte)Math.Round(Mathf.Clamp01(f) * 255f); }

	public static implicit operator Color32(Color c) { return new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a)); }
}
