// Stand-in for UnityEngine.Random: Unity's random helpers (int Range max-exclusive, float Range inclusive), seedable.
using System;

namespace UnityEngine;
public static class Random
{
	static System.Random rng = new System.Random(0);
	static int currentSeed;

	public static void InitState(int seed)
	{
		currentSeed = seed;
		rng = new System.Random(seed);
	}

	public static int seed
	{
		get { return currentSeed; }
		set { InitState(value); }
	}

	static float Next01() { return (float)(rng.Next(0, 16777217) / 16777216.0); }

	public static float value { get { return Next01(); } }

	public static float Range(float minInclusive, float maxInclusive)
	{
		return minInclusive + (maxInclusive - minInclusive) * Next01();
	}

	public static int Range(int minInclusive, int maxExclusive)
	{
		if (minInclusive == maxExclusive) return minInclusive;
		if (minInclusive < maxExclusive) return rng.Next(minInclusive, maxExclusive);
		return maxExclusive + 1 + rng.Next(0, minInclusive - maxExclusive);
	}

	public static Vector3 onUnitSphere
	{
		get
		{
			float z = Range(-1f, 1f);
			float t = Range(0f, Mathf.PI * 2f);
			float r = Mathf.Sqrt(Mathf.Max(0f, 1f - z * z));
			return new Vector3(r * Mathf.Cos(t), r * Mathf.Sin(t), z);
		}
	}

	public static Vector3 insideUnitSphere
	{
		get { return onUnitSphere * Mathf.Pow(value, 1f / 3f); }
	}

	public static Vector2 insideUnitCircle
	{
		get
		{
			float t = Range(0f, Mathf.PI * 2f);
			float r = Mathf.Sqrt(value);
			return new Vector2(r * Mathf.Cos(t), r * Mathf.Sin(t));
		}
	}

	public static Quaternion rotation
	{
		get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); }
	}
}
