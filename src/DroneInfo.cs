/*
 * Plain data holders: a drone's weapons and stat multipliers with their defaults, and one shot's
 * weapon, aim point and the drone's facing.
 */
using UnityEngine;

public class DroneInfo {
	public Constants.Weapons[] weapons;
	public float speed = 1.5f;
	public float health = 1;
	public float fuel = 1;
	public float reload = 1;
	public float specialReload = 1;
}

public class DroneShotInfo
{
    public Constants.Weapons weapon;
    public Vector3 target;
    public Vector3 droneOrientation;
}
