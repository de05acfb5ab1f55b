// Stand-in for UnityEngine.Rigidbody: a body integrated by Physics.Simulate, with no collision response.
namespace UnityEngine;
public class Rigidbody : Component
{
	/// <summary>
	/// Fixed here, unlike Unity's settable angularDrag, which defaults to 0.05.
	/// </summary>
	private const float AngularDrag = 0.05f;

	public Vector3 velocity;
	public Vector3 angularVelocity;
	public float mass = 1f;
	public float drag;
	public bool useGravity = true;
	public bool isKinematic;
	public Vector3 centerOfMass;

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

	/// <summary>
	/// Moves at once; Unity applies MovePosition during the next physics step.
	/// </summary>
	public void MovePosition(Vector3 position) { transform.position = position; }
	public void MoveRotation(Quaternion rot) { transform.rotation = rot; }

	public void AddForce(Vector3 force)
	{
		if (isKinematic) return;
		float m = mass > 0f ? mass : 1f;
		velocity += force * (Time.fixedDeltaTime / m);
	}

	internal void Integrate(float step, Vector3 gravity)
	{
		if (isKinematic) return;
		if (useGravity) velocity += gravity * step;
		if (drag > 0f) velocity *= Mathf.Clamp01(1f - drag * step);
		angularVelocity *= Mathf.Clamp01(1f - AngularDrag * step);
		if (velocity != Vector3.zero) transform.position = transform.position + velocity * step;
		float w = angularVelocity.magnitude;
		if (w > 1e-6f)
		{
			Quaternion turn = Quaternion.AngleAxis(w * step * Mathf.Rad2Deg, angularVelocity / w);
			transform.rotation = turn * transform.rotation;
		}
	}
}
