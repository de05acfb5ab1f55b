// Stand-in for UnityEngine.Time: simulated clock advanced by Engine.Step (0.02 s of real time per frame).
namespace UnityEngine;
public static class Time
{
	internal static double timeDouble;
	internal static double fixedDouble;
	internal static float _deltaTime;
	internal static int _frameCount;
	internal static bool _inFixedStep;
	private static float _timeScale = 1f;
	private static float _fixedDeltaTime = 0.02f;

	public static float time { get { return (float)(_inFixedStep ? fixedDouble : timeDouble); } }
	public static float deltaTime { get { return _inFixedStep ? _fixedDeltaTime : _deltaTime; } }
	/// <summary>
	/// Fixed at 0.02 seconds here, since this stub gives it no setter, while Unity lets code assign
	/// it.
	/// </summary>
	public static float fixedDeltaTime { get { return _fixedDeltaTime; } }
	public static float timeScale { get { return _timeScale; } set { _timeScale = value < 0f ? 0f : value; } }
	internal static int frameCount { get { return _frameCount; } }

	internal static void Reset()
	{
		timeDouble = fixedDouble = 0;
		_deltaTime = 0f;
		_frameCount = 0;
		_inFixedStep = false;
		_timeScale = 1f;
		_fixedDeltaTime = 0.02f;
	}
}
