// Stand-in for UnityEngine.RaycastHit, Collision and ContactPoint: plain records of a query hit or an overlap.
namespace UnityEngine;
public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

public struct RaycastHit
{
	private Collider _collider;
	public Vector3 point;
	public Vector3 normal;
	public float distance;
	public Vector2 textureCoord;
	public int triangleIndex;

	public RaycastHit(Collider collider, Vector3 point, Vector3 normal, float distance)
	{
		_collider = collider;
		this.point = point;
		this.normal = normal;
		this.distance = distance;
		textureCoord = Vector2.zero;
		triangleIndex = -1;
	}

	public Collider collider { get { return _collider; } }
	public Transform transform
	{
		get
		{
			if (_collider == null) return null;
			Rigidbody rb = _collider.attachedRigidbody;
			return rb != null ? rb.transform : _collider.transform;
		}
	}
	public Rigidbody rigidbody { get { return _collider != null ? _collider.attachedRigidbody : null; } }
}

public struct ContactPoint
{
	private Vector3 _point;
	private Vector3 _normal;
	private Collider _thisCollider;
	private Collider _otherCollider;
	private float _separation;

	public ContactPoint(Vector3 point, Vector3 normal, Collider thisCollider, Collider otherCollider, float separation)
	{
		_point = point;
		_normal = normal;
		_thisCollider = thisCollider;
		_otherCollider = otherCollider;
		_separation = separation;
	}

	public Vector3 point { get { return _point; } }
	public Vector3 normal { get { return _normal; } }
	public Collider thisCollider { get { return _thisCollider; } }
	public Collider otherCollider { get { return _otherCollider; } }
	public float separation { get { return _separation; } }
}

public class Collision
{
	private readonly Collider _collider;
	private readonly ContactPoint[] _contacts;
	private readonly Vector3 _relativeVelocity;

	public Collision(Collider other, ContactPoint[] contacts, Vector3 relativeVelocity)
	{
		_collider = other;
		_contacts = contacts ?? new ContactPoint[0];
		_relativeVelocity = relativeVelocity;
	}

	public Collider collider { get { return _collider; } }
	public Rigidbody rigidbody { get { return _collider != null ? _collider.attachedRigidbody : null; } }
	public GameObject gameObject
	{
		get
		{
			Rigidbody rb = rigidbody;
			return rb != null ? rb.gameObject : (_collider != null ? _collider.gameObject : null);
		}
	}
	public Transform transform { get { GameObject go = gameObject; return go != null ? go.transform : null; } }
	public ContactPoint[] contacts { get { return _contacts; } }
	public int contactCount { get { return _contacts.Length; } }
	public ContactPoint GetContact(int index) { return _contacts[index]; }
	public Vector3 relativeVelocity { get { return _relativeVelocity; } }
	public Vector3 impulse { get { return Vector3.zero; } }
}
