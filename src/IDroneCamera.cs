/*
 * Abstract MonoBehaviour contract for a drone-following camera: binding a drone, pose setters,
 * follow toggling, switching between CamType views and exposing the current target. FollowTarget
 * is protected and takes a time step, so only subclasses call it.
 */
using UnityEngine;

public abstract class IDroneCamera : MonoBehaviour
{
	public abstract void SetDrone(IDrone drone);
	public abstract void SetPosition(Vector3 position);
	public abstract void SetRotation(Vector3 rotation);
	protected abstract void FollowTarget(float deltaTime);
	public abstract void SetFollowing(bool following);
	public abstract bool GetFollowing();
	public abstract Camera GetCamera();
	public abstract DroneCameraController.CamType GetCurrentCam();
	public abstract void ToggleCam();
	public abstract void SetMainCam();
	public abstract MapActiveObject GetTarget();
}
