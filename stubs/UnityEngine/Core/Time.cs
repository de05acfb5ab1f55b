// Stand-in for UnityEngine.Time: simulated clock advanced by Engine.Step (0.02 s of real time per frame).
namespace UnityEngine;
public static class Time
{
	internal static double timeDouble;
	internal static double unscaledDouble;
	internal static double fixedDouble;
	internal static double levelLoadDouble;
	internal static float _deltaTime;
	internal static float _unscaledDeltaTime;
	internal static int _frameCount;
	internal static bool _inFixedStep;
	private static float _timeScale = 1f;
	private static float _fixedDeltaTime = 0.02f;

	public static float time { get { return (float)(_inFixedStep ? fixedDouble : timeDouble); } }
	public static float deltaTime { get { return _inFixedStep ? _fixedDeltaTime : _deltaTime; } }
	public static float smoothDeltaTime { get { return deltaTime; } }
	public static float fixedTime { get { return (float)fixedDouble; } }
	public static float fixedUnscaledTime { get { return (float)fixedDouble; } }
	public static float fixedDeltaTime { get { return _fixedDeltaTime; } set { _fixedDeltaTime = value > 0.0001f ? value : 0.0001f; } }
	public static float timeScale { get { return _timeScale; } set { _timeScale = value < 0f ? 0f : value; } }
	public static float unscaledDeltaTime { get { return _unscaledDeltaTime; } }
	public static float unscaledTime { get { return (float)unscaledDouble; } }
	public static float realtimeSinceStartup { get { return (float)unscaledDouble; } }
	public static float timeSinceLevelLoad { get { return (float)(timeDouble - levelLoadDouble); } }
	public static int frameCount { get { return _frameCount; } }
	public static float maximumDeltaTime { get; set; } = 0.3333333f;
	public static bool inFixedTimeStep { get { return _inFixedStep; } }

	internal static void Reset()
	{
		timeDouble = unscaledDouble = fixedDouble = levelLoadDouble = 0;
		_deltaTime = _unscaledDeltaTime = 0f;
		_frameCount = 0;
		_inFixedStep = false;
		_timeScale = 1f;
		_fixedDeltaTime = 0.02f;
	}
}
