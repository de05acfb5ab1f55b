// Stand-in for UnityEngine.Rigidbody: a body integrated by Physics.Simulate, with no collision response.
namespace UnityEngine;
public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

[System.Flags]
public enum RigidbodyConstraints
{
	None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
	FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126
}

public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }
public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic, ContinuousSpeculative }

public class Rigidbody : Component
{
	public Vector3 velocity;
	public Vector3 angularVelocity;
	public float mass = 1f;
	public float drag;
	public float angularDrag = 0.05f;
	public bool useGravity = true;
	public bool isKinematic;
	public bool detectCollisions = true;
	public bool freezeRotation;
	public float maxAngularVelocity = 7f;
	public RigidbodyConstraints constraints;
	public RigidbodyInterpolation interpolation;
	public CollisionDetectionMode collisionDetectionMode;
	public Vector3 centerOfMass;
	public Vector3 inertiaTensor = Vector3.one;
	private bool _sleeping;

	public Vector3 position
	{
		get { return transform.position; }
		set { transform.position = value; }
	}

	public Quaternion rotation
	{
		get { return transform.rotation; }
		set { transform.rotation = value; }
	}

	public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }

	public void MovePosition(Vector3 position) { transform.position = position; }
	public void MoveRotation(Quaternion rot) { transform.rotation = rot; }

	public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
	public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
	public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }

	public void AddForce(Vector3 force, ForceMode mode)
	{
		if (isKinematic) return;
		_sleeping = false;
		velocity += VelocityChange(force, mode);
	}

	public void AddRelativeForce(Vector3 force) { AddForce(transform.TransformDirection(force), ForceMode.Force); }
	public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.TransformDirection(force), mode); }

	public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }

	public void AddTorque(Vector3 torque, ForceMode mode)
	{
		if (isKinematic) return;
		_sleeping = false;
		angularVelocity += VelocityChange(torque, mode);
	}

	public void AddRelativeTorque(Vector3 torque) { AddTorque(transform.TransformDirection(torque), ForceMode.Force); }
	public void AddRelativeTorque(Vector3 torque, ForceMode mode) { AddTorque(transform.TransformDirection(torque), mode); }

	public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force, ForceMode.Force); }
	public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) { AddForce(force, mode); }

	public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
	{
		AddExplosionForce(explosionForce, explosionPosition, explosionRadius, 0f, ForceMode.Force);
	}

	public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode = ForceMode.Force)
	{
		Vector3 d = position - explosionPosition;
		float dist = d.magnitude;
		if (explosionRadius > 0f && dist > explosionRadius) return;
		float k = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
		Vector3 dir = dist > 1e-6f ? d / dist : Vector3.up;
		AddForce(dir * (explosionForce * k), mode);
	}

	public Vector3 GetPointVelocity(Vector3 worldPoint)
	{
		return velocity + Vector3.Cross(angularVelocity, worldPoint - worldCenterOfMass);
	}

	public void Sleep() { _sleeping = true; velocity = Vector3.zero; angularVelocity = Vector3.zero; }
	public void WakeUp() { _sleeping = false; }
	public bool IsSleeping() { return _sleeping; }

	private Vector3 VelocityChange(Vector3 v, ForceMode mode)
	{
		float m = mass > 0f ? mass : 1f;
		float dt = Time.fixedDeltaTime;
		switch (mode)
		{
			case ForceMode.Acceleration: return v * dt;
			case ForceMode.Impulse: return v / m;
			case ForceMode.VelocityChange: return v;
			default: return v * (dt / m);
		}
	}

	internal void Integrate(float step, Vector3 gravity)
	{
		if (isKinematic || _sleeping) return;
		if (useGravity) velocity += gravity * step;
		if (drag > 0f) velocity *= Mathf.Clamp01(1f - drag * step);
		if (angularDrag > 0f) angularVelocity *= Mathf.Clamp01(1f - angularDrag * step);
		if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0f;
		if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0f;
		if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0f;
		if (freezeRotation || (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation)
			angularVelocity = Vector3.zero;
		if (velocity != Vector3.zero) transform.position = transform.position + velocity * step;
		float w = angularVelocity.magnitude;
		if (w > 1e-6f)
		{
			Quaternion turn = Quaternion.AngleAxis(w * step * Mathf.Rad2Deg, angularVelocity / w);
			transform.rotation = turn * transform.rotation;
		}
	}
}
