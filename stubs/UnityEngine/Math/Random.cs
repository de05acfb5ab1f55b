// Stand-in for UnityEngine.Random: Unity's random helpers (int Range max-exclusive, float Range inclusive), seedable.
namespace UnityEngine;
public static class Random
{
	/// <summary>
	/// Seeded with 0, so runs repeat; Unity picks a varying seed.
	/// </summary>
	static System.Random rng = new System.Random(0);

	public static void InitState(int seed) { rng = new System.Random(seed); }

	public static float Range(float minInclusive, float maxInclusive)
	{
		return minInclusive + (maxInclusive - minInclusive) * (float)(rng.Next(0, 16777217) / 16777216.0);
	}

	public static int Range(int minInclusive, int maxExclusive)
	{
		if (minInclusive == maxExclusive) return minInclusive;
		if (minInclusive < maxExclusive) return rng.Next(minInclusive, maxExclusive);
		return maxExclusive + 1 + rng.Next(0, minInclusive - maxExclusive);
	}
}
