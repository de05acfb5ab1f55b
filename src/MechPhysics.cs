/*
 * Drives a wheeled mech and its turret from two PersMove pads. Each physics step, Move.Direction.y
 * pushes the Rigidbody forward with a force that fades as speed rises and releases the brakes,
 * while Move.Direction.x spins the body around a pivot shifted sideways. HeadRotate then turns the
 * head and gun from the Rotate pad or, when that pad is idle, toward the camera's current target.
 * While driving with no target and no manual aim for 1.5 s, it swings the gun back toward body
 * forward. Init must run first, since it assigns both pads, the speed and the starting angles.
 */
using UnityEngine;

public class MechPhysics : MonoBehaviour
{
    public PersMove Move;
    public PersMove Rotate;
    public Rigidbody Rigidbody;
	public GameObject RotatePoint;
	public WheelCollider[] Wheels;

	private const float _HEADMAXY = 5;
	private const float _HEADMINY = -25;
	private const float _HEADSPEEDHORIZONTAL = 30.000002f;
	private const float _HEADSPEEDVERTICAL = 12.857143f;

	private const float _MAXSPEED = 50;
	private const float _MECHNORMALSPEED = 1.2f;
	private const float _MAXROTATESPEED = 0.69813174f;
    private bool  _wheelsStoped;
    private float _maxSpeed;
    private Vector3 _moveVelocity;
    private Vector3 _headAngle;
    private Vector3 _gunAngle;

	public GameObject TerrainRaycastPoint;
	public GameObject Head;
	public GameObject MainGun;

	public DroneCameraController DroneCameraController;

	Vector3 _rotateAxis = Vector3.up;
	float _maxAxisOffset = 0.25f;

	const float _POWERREDUCTIONPERSEC = 0.2f;
	float _powerReduction;
	MapActiveObject _autoTarget;
	float _lastTargetTime;


    public void Init(DroneInfo droneInfo, PersMove bodyMove, PersMove rotateMove)
    {
        StopWheels(true);
        // Default speed 1.5 × 0.02 s × 1000 gives a drive scale of 30.
        _maxSpeed = droneInfo.speed * Time.fixedDeltaTime * 1000;
        Move = bodyMove;
        Rotate = rotateMove;
		// Head and gun angles are kept in fields and written back whole, so they start from the
		// current pose.
		_headAngle = Head.transform.localEulerAngles;
		_gunAngle = MainGun.transform.localEulerAngles;
		// A centre of mass lowered to -0.1 on Y steadies the body.
		Rigidbody.centerOfMass = new Vector3(0, -0.1f, 0);
	}

	//------------------------------------------------------------------------------------------------------------------
	private void FixedUpdate()
    {
		float yAxis = Move.Direction.y;
        // Pad input under 0.05 counts as released, which brakes the wheels.
        if(Mathf.Abs(yAxis) > 0.05f)
        {
            if(_wheelsStoped)
            {
                StopWheels(false);
            }

            _moveVelocity = Rigidbody.transform.TransformDirection(Vector3.forward) * yAxis * _maxSpeed;
            Debug.DrawLine(Rigidbody.transform.position, Rigidbody.transform.position + _moveVelocity);

			// Force falls off with speed: at speed 0 the multiplier is 3, at 20 it is 1, and from
			// 30 up there is no drive force.
			float m = Rigidbody.velocity.magnitude / -10 + 3;
			if(m < 0)
			{
				m = 0;
			}

			Rigidbody.AddForce(_moveVelocity * m);

			foreach (WheelCollider wheel in Wheels)
            {
                // Motor torque is the raw pad value, at most ±1.
                wheel.motorTorque = yAxis;
            }
        }
        else
        {
            if(!_wheelsStoped)
            {
                StopWheels(true);
            }

			// Reset every step while stopped, so the 1.5 s return to forward builds up only while
			// driving.
			_lastTargetTime = 0;
		}

        // The pivot slides up to 0.25 along local X, toward the turn, and the body turns
        // Direction.x × 0.698 degrees per step around it. A full right input turns about 35° per
        // second at 50 Hz.
        RotatePoint.transform.localPosition = new Vector3(Move.Direction.x * _maxAxisOffset, 0, 0);
		Rigidbody.transform.RotateAround(RotatePoint.transform.position, _rotateAxis, Move.Direction.x * _MAXROTATESPEED);

		HeadRotate();
		_lastTargetTime += Time.fixedDeltaTime;
	}

	//------------------------------------------------------------------------------------------------------------------
	private void HeadRotate()
	{
		Vector2 newAngle;

		// Manual aim wins and drops any auto target.
		if (Rotate.isUse)
		{
			newAngle = Rotate.Direction;
			_autoTarget = null;
			_lastTargetTime = 0;
		}
		else
		{
			Vector3 direction;
			float dirCoef = 1;
			// A target is taken from the camera only when none is held; once set, it is kept until
			// manual aim clears it.
			if (_autoTarget == null)
			{
				CheckAutoTarget();
			}

			if(_autoTarget == null)
			{
				if(_lastTargetTime < 1.5f)
				{
					return;
				}

				direction = Rigidbody.transform.forward;
				dirCoef = 1f;
			}
			else
			{
				direction = (_autoTarget.position - MainGun.transform.position).normalized;
				// The normalised vector has length 1, so the factor becomes 25 and is capped at 2.
				// Only a zero-length direction, with the target at the gun, gives 0.
				dirCoef = direction.magnitude * 25;
				if(dirCoef > 2)
				{
					dirCoef = 2f;
				}
				_lastTargetTime = 0;
			}

			// This is the gap between the wanted direction and the gun's current forward; under
			// 0.01 the gun counts as aligned.
			direction -= MainGun.transform.forward;

			if (direction.magnitude < 0.01f)
			{
				newAngle = Vector2.zero;
			}
			else
			{
				// Converted into gun space, X drives head turning and Y drives gun elevation.
				direction = MainGun.transform.InverseTransformDirection(direction);
				newAngle = direction.normalized;

				newAngle *= dirCoef;
			}
		}

		//left-right
		_headAngle.x += newAngle.x * -1 * _HEADSPEEDHORIZONTAL * Time.fixedDeltaTime;
		// At full input the head moves 30° per second, which is 0.6° per 0.02 s step.
		Head.transform.localEulerAngles = _headAngle;

		_gunAngle.y += newAngle.y * -1 * _HEADSPEEDVERTICAL * Time.fixedDeltaTime;
		// Euler values sit in 0–360. The upper clamp applies only between 5 and 180, and the lower
		// clamp only below -25. For example, 6 becomes 5, -30 becomes -25, and 350 is left as it
		// is.
		if (_gunAngle.y > _HEADMAXY && _gunAngle.y < 180)
		{
			_gunAngle.y = _HEADMAXY;
		}
		else if (_gunAngle.y < _HEADMINY)
		{
			_gunAngle.y = _HEADMINY;
		}

		MainGun.transform.localEulerAngles = _gunAngle;
	}

	//------------------------------------------------------------------------------------------------------------------
	void CheckAutoTarget()
	{
		MapActiveObject target = DroneCameraController.GetTarget();

		if (target != null)
		{
			_autoTarget = target;
		}
	}

	//------------------------------------------------------------------------------------------------------------------
	private void StopWheels(bool val)
    {
        foreach(WheelCollider wheel in Wheels)
        {
            // Braking locks every wheel with torque 1000; releasing sets it to 0 so motor torque
            // can drive.
            wheel.brakeTorque = val ? 1000 : 0;
        }

        _wheelsStoped = val;
    }
}
