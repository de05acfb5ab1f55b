/*
 * Plain class holding references and tuning constants for a wheeled body with head, machine gun,
 * camera and UI, much like MechPhysics but with other head limits and turn rate. It declares no
 * methods, so nothing here reads or updates these fields; the public ones are assigned by whoever
 * creates it.
 */
using UnityEngine;

public class MoveControl
{
	public PersMove Move;
	public PersMove Rotate;
	public Rigidbody Rigidbody;
	public GameObject RotatePoint;
	public WheelCollider[] Wheels;
	public TerrainCollider Terrain;
	public GameObject TerrainRaycastPoint;
	public RectTransform UITransform;
	public Camera HeadCamera;
	public GameObject Head;
	public GameObject Machinegun;

	const float _HEADMAXY = 20;
	const float _HEADMINY = 10;

	const float _MAXSPEED = 50;
	const float _MECHNORMALSPEED = 1.2f;
	const float _MAXROTATESPEED = 0.3926991f;
	bool _wheelsStoped;
	float _maxSpeed;
	Vector3 _moveVelocity;

	Vector3 _rotateAxis = Vector3.up;
	float _maxAxisOffset = 0.25f;

	const float _POWERREDUCTIONPERSEC = 0.2f;
	float _powerReduction;

	DroneInfo _droneInfo;
}
