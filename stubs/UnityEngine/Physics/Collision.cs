// Stand-in for UnityEngine.RaycastHit, Collision and ContactPoint: plain records of a query hit or an overlap.
namespace UnityEngine;
public struct RaycastHit
{
	private Collider _collider;
	public Vector3 point;
	public float distance;

	public RaycastHit(Collider collider, Vector3 point, float distance)
	{
		_collider = collider;
		this.point = point;
		this.distance = distance;
	}

	public Collider collider { get { return _collider; } }
	public Rigidbody rigidbody { get { return _collider != null ? _collider.attachedRigidbody : null; } }
}

public struct ContactPoint
{
	private Vector3 _point;

	public ContactPoint(Vector3 point) { _point = point; }

	public Vector3 point { get { return _point; } }
}

public class Collision
{
	private readonly Collider _collider;
	private readonly ContactPoint[] _contacts;

	public Collision(Collider other, ContactPoint[] contacts)
	{
		_collider = other;
		_contacts = contacts;
	}

	public GameObject gameObject
	{
		get
		{
			Rigidbody rb = _collider != null ? _collider.attachedRigidbody : null;
			return rb != null ? rb.gameObject : (_collider != null ? _collider.gameObject : null);
		}
	}
	/// <summary>
	/// Returns the stored array itself, whereas Unity's contacts builds a new array on each read.
	/// </summary>
	public ContactPoint[] contacts { get { return _contacts; } }
}
