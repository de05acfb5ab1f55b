using UnityEngine;

/// <summary>
/// Game-wide enums and the state that passes between the menu scene and the mission scenes.
/// </summary>
public class Constants
{
	public enum Weapons
	{
		MachineGun,
		Explosive,
		RocketSimple,
		RocketAuto,
		Shotgun,
		Bomb,
		Electromagnet,
		AirSupport,
		None
	}

	public enum Window
	{
		Start,
		Main,
		Game
	}

	public enum Stage
	{
		Hangar,
		Weapon,
		Mission
	}

	public enum ShopStages
	{
		Money,
		Premium,
		Fuel
	}

	/// <summary>
	/// Scene names of the missions in MissionList order; each name is also the PlayerPrefs key of
	/// that mission's completion.
	/// </summary>
	public static string[] missionScenes = { "Mission1", "Mission2", "Mission3", "Mission4", "Mission5", "Mission6" };

	public static int currentScene = 0;

	public static Window defaultWindow = Window.Start;
	public static Stage defaultStage = Stage.Hangar;

	public static bool firstStart = true;

	public static int fuelToStart = 10;

	public static ShopStages shopStage = ShopStages.Money;

	public static Color DISABLED_COLOR = new Color(0.5f, 0.5f, 0.5f, 0.5f);
}

public enum Mission
{
	Destroy,
	DestroyBeforeArea
}

public enum MissionResult
{
	NotComplete,
	Complete,
	Fail
}

public enum DroneParam
{
	Health,
	MaxHealth
}
