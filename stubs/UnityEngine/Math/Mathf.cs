// Stand-in for UnityEngine.Mathf: Unity's float math helpers with the same semantics.
using System;

namespace UnityEngine;
public struct Mathf
{
	public const float Infinity = float.PositiveInfinity;
	public const float Deg2Rad = (float)Math.PI * 2f / 360f;
	public const float Rad2Deg = 1f / Deg2Rad;
	public static readonly float Epsilon = float.Epsilon;

	public static float Sin(float f) { return (float)Math.Sin(f); }
	public static float Cos(float f) { return (float)Math.Cos(f); }
	public static float Tan(float f) { return (float)Math.Tan(f); }
	public static float Asin(float f) { return (float)Math.Asin(f); }
	public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
	public static float Abs(float f) { return Math.Abs(f); }

	public static float Min(float a, float b) { return a < b ? a : b; }
	public static float Max(float a, float b) { return a > b ? a : b; }
	public static int Max(int a, int b) { return a > b ? a : b; }

	public static float Floor(float f) { return (float)Math.Floor(f); }
	public static int RoundToInt(float f) { return (int)Math.Round(f); }
	public static float Sign(float f) { return f >= 0f ? 1f : -1f; }

	public static float Clamp(float value, float min, float max)
	{
		if (value < min) value = min;
		else if (value > max) value = max;
		return value;
	}
	public static float Clamp01(float value)
	{
		if (value < 0f) return 0f;
		if (value > 1f) return 1f;
		return value;
	}

	public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	public static float MoveTowards(float current, float target, float maxDelta)
	{
		if (Abs(target - current) <= maxDelta) return target;
		return current + Sign(target - current) * maxDelta;
	}
	public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
	{
		float maxSpeed = Infinity, deltaTime = Time.deltaTime;
		smoothTime = Max(0.0001F, smoothTime);
		float omega = 2F / smoothTime;
		float x = omega * deltaTime;
		float exp = 1F / (1F + x + 0.48F * x * x + 0.235F * x * x * x);
		float change = current - target;
		float originalTo = target;
		float maxChange = maxSpeed * smoothTime;
		change = Clamp(change, -maxChange, maxChange);
		target = current - change;
		float temp = (currentVelocity + omega * change) * deltaTime;
		currentVelocity = (currentVelocity - omega * temp) * exp;
		float output = target + (change + temp) * exp;
		if (originalTo - current > 0.0F == output > originalTo)
		{
			output = originalTo;
			// With deltaTime zero this stub sets the velocity to zero, while Unity divides by
			// deltaTime without a guard.
			currentVelocity = deltaTime > 0f ? (output - originalTo) / deltaTime : 0f;
		}
		return output;
	}
	public static float Repeat(float t, float length)
	{
		return Clamp(t - Floor(t / length) * length, 0.0f, length);
	}
	public static float InverseLerp(float a, float b, float value)
	{
		if (a != b) return Clamp01((value - a) / (b - a));
		return 0.0f;
	}
	public static float DeltaAngle(float current, float target)
	{
		float delta = Repeat(target - current, 360.0F);
		if (delta > 180.0F) delta -= 360.0F;
		return delta;
	}
}
