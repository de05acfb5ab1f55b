// Stand-in for UnityEngine.Screen: a fixed 1280 x 720 display that keeps the settings the game writes.
namespace UnityEngine;
public static class SleepTimeout
{
	public const int NeverSleep = -1;
	public const int SystemSetting = -2;
}

public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }

public static class Screen
{
	private static int _width = 1280;
	private static int _height = 720;

	public static int width { get { return _width; } }
	public static int height { get { return _height; } }
	public static float dpi { get { return 160f; } }
	public static int sleepTimeout = SleepTimeout.SystemSetting;
	public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
	public static bool fullScreen = true;
	public static bool autorotateToPortrait;
	public static bool autorotateToPortraitUpsideDown;
	public static bool autorotateToLandscapeLeft = true;
	public static bool autorotateToLandscapeRight = true;

	public static void SetResolution(int width, int height, bool fullscreen)
	{
		_width = width;
		_height = height;
		fullScreen = fullscreen;
	}
}
