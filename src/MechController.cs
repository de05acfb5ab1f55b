/*
 * Adapts a mech body to the IDrone interface that WorldManager and the HUD call. InitDrone wires
 * MechPhysics, the camera and the weapon and sets health, and the other members report position,
 * speed and reload from the rigidbody and DroneInfo. InitDrone must run before the getters that
 * read _droneInfo or _weaponController.
 */
using UnityEngine;

public class MechController : IDrone
{
	private DroneInfo _droneInfo;
	private WeaponController _weaponController;
	private float _health = 1;
	private float _maxHealth = 1;
	private Vector3 _start;

	public override void InitDrone(DroneInfo droneInfo, PersMove bodyMove, PersMove rotateMove)
	{
		_droneInfo = droneInfo;
		_weaponController = GetComponent<WeaponController>();
		var physics = GetComponent<MechPhysics>();
		if (physics.DroneCameraController == null)
			physics.DroneCameraController = WorldManager.instance.droneCamera as DroneCameraController;
		physics.Init(droneInfo, bodyMove, rotateMove);
		physics.enabled = true;
		// The restart bonus multiplies health by 1.5, so a DroneInfo health of 100 starts and caps
		// at 150.
		_health = _maxHealth = droneInfo.health * (WorldManager.restartHealthBonus ? 1.5f : 1f);
		// Start point for GetDistance, which gives straight-line distance from here, not path
		// length.
		_start = transform.position;
	}

	public override void OnMissionAreaLeaved() { }
	public override void SetPosition(Vector3 position) { GetComponent<Rigidbody>().MovePosition(position); }
	public override Vector3 GetPosition() { return transform.position; }
	public override void SetRotation(Vector3 rotation) { GetComponent<Rigidbody>().MoveRotation(Quaternion.Euler(rotation)); }
	public override Vector3 GetRotation() { return transform.eulerAngles; }
	public override Vector3 GetForward() { return TargetPoint.forward; }
	public override void SetJoystick(IFightUI ui) { }
	public override void SetBullet() { }
	public override WeaponController GetMachineGun() { return _weaponController; }
	public override float GetDistance() { return (transform.position - _start).magnitude; }
	/// <summary>
	/// Speed in m/s times 3.6 gives km/h, then it is multiplied by 8, so 10 m/s shows as 288.
	/// </summary>
	public override float GetVelocity() { return GetComponent<Rigidbody>().velocity.magnitude * 3.6f * 8f; }
	public override float GetShotSpeed() { return _droneInfo.reload; }
	public override float GetSpecialShotSpeed() { return _droneInfo.specialReload; }
	public override Vector3 GetFirePosition() { return _weaponController.MainGunTransform.position; }

	public override float GetParam(DroneParam param)
	{
		// Only Health and MaxHealth are answered; every other parameter reads 0.
		return param == DroneParam.Health ? _health : param == DroneParam.MaxHealth ? _maxHealth : 0;
	}

	public override float MakeDamage(float damage)
	{
		// Clamped at zero, so WorldManager's health <= 0 check sees exactly 0 on death.
		_health = Mathf.Max(0, _health - damage);
		return _health;
	}

}
