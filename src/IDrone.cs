/*
 * Abstract MonoBehaviour contract for a controllable drone. It covers setup from DroneInfo and two
 * PersMove pads, position and rotation access, weapon and shot-speed queries, damage, and reacting
 * to leaving the mission area. TargetPoint is its only state; subclasses supply every behaviour.
 */
using UnityEngine;

public abstract class IDrone : MonoBehaviour
{
	public Transform TargetPoint;
	public abstract void InitDrone(DroneInfo droneInfo, PersMove bodyMove, PersMove rotateMove);
	public abstract void OnMissionAreaLeaved();
	public abstract void SetPosition(Vector3 position);
	public abstract Vector3 GetPosition();
	public abstract void SetRotation(Vector3 rotation);
	public abstract Vector3 GetRotation();
	public abstract Vector3 GetForward();
	public abstract void SetJoystick(IFightUI ui);
	public abstract void SetBullet();
	public abstract WeaponController GetMachineGun();
	public abstract float GetParam(DroneParam param);
	public abstract float MakeDamage(float damage);
	public abstract float GetDistance();
	public abstract float GetVelocity();
	public abstract float GetShotSpeed();
	public abstract float GetSpecialShotSpeed();
	public abstract Vector3 GetFirePosition();
}
