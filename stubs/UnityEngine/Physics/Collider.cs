// Stand-in for UnityEngine.Collider and its shapes: world-aligned boxes used by Physics queries and overlaps.
namespace UnityEngine;
public class PhysicMaterial : Object
{
	public float dynamicFriction = 0.6f;
	public float staticFriction = 0.6f;
	public float bounciness;
}

public class Collider : Component
{
	public bool enabled = true;
	public bool isTrigger;
	public float contactOffset = 0.01f;
	public PhysicMaterial material;
	public PhysicMaterial sharedMaterial;

	public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

	public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

	internal virtual bool TakesPart { get { return true; } }

	public Vector3 ClosestPoint(Vector3 position) { return ClosestPointOnBounds(position); }

	public Vector3 ClosestPointOnBounds(Vector3 position)
	{
		Bounds b = bounds;
		Vector3 min = b.min, max = b.max;
		return new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
	}

	public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
	{
		hitInfo = default(RaycastHit);
		float t; Vector3 n;
		Vector3 dir = ray.direction.normalized;
		if (!Physics.RayBox(ray.origin, dir, bounds, maxDistance, out t, out n)) return false;
		hitInfo = new RaycastHit(this, ray.origin + dir * t, n, t);
		return true;
	}

	internal static Bounds OrientedBox(Transform t, Vector3 localCenter, Vector3 localSize)
	{
		Vector3 center = t.TransformPoint(localCenter);
		Vector3 s = t.lossyScale;
		Vector3 e = new Vector3(Mathf.Abs(localSize.x * s.x), Mathf.Abs(localSize.y * s.y), Mathf.Abs(localSize.z * s.z)) * 0.5f;
		Quaternion r = t.rotation;
		Vector3 ax = r * Vector3.right, ay = r * Vector3.up, az = r * Vector3.forward;
		Vector3 ext = new Vector3(
			Mathf.Abs(ax.x) * e.x + Mathf.Abs(ay.x) * e.y + Mathf.Abs(az.x) * e.z,
			Mathf.Abs(ax.y) * e.x + Mathf.Abs(ay.y) * e.y + Mathf.Abs(az.y) * e.z,
			Mathf.Abs(ax.z) * e.x + Mathf.Abs(ay.z) * e.y + Mathf.Abs(az.z) * e.z);
		return new Bounds(center, ext * 2f);
	}
}

public class BoxCollider : Collider
{
	public Vector3 center = Vector3.zero;
	public Vector3 size = Vector3.one;

	public override Bounds bounds { get { return OrientedBox(transform, center, size); } }
}

public class SphereCollider : Collider
{
	public Vector3 center = Vector3.zero;
	public float radius = 0.5f;

	public override Bounds bounds
	{
		get
		{
			Vector3 s = transform.lossyScale;
			float k = Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * radius * k));
		}
	}
}

public class CapsuleCollider : Collider
{
	public Vector3 center = Vector3.zero;
	public float radius = 0.5f;
	public float height = 2f;
	public int direction = 1;

	public override Bounds bounds
	{
		get
		{
			float h = Mathf.Max(height, 2f * radius);
			Vector3 size = direction == 0 ? new Vector3(h, 2f * radius, 2f * radius)
				: direction == 2 ? new Vector3(2f * radius, 2f * radius, h)
				: new Vector3(2f * radius, h, 2f * radius);
			return OrientedBox(transform, center, size);
		}
	}
}

public class MeshCollider : Collider
{
	public bool convex;
	public Vector3 center = Vector3.zero;
	public Vector3 size = Vector3.one;

	public override Bounds bounds { get { return OrientedBox(transform, center, size); } }
}

public class TerrainCollider : Collider
{
	public Vector3 size = new Vector3(100000f, 100f, 100000f);

	public override Bounds bounds
	{
		get
		{
			Vector3 p = transform.position;
			return new Bounds(new Vector3(p.x, p.y - size.y * 0.5f, p.z), size);
		}
	}
}

public struct WheelHit
{
	public Vector3 point;
	public Vector3 normal;
	public float force;
	public Collider collider;
}

public class WheelCollider : Collider
{
	public float motorTorque;
	public float brakeTorque;
	public float steerAngle;
	public float radius = 0.5f;
	public float suspensionDistance = 0.3f;
	public float wheelDampingRate = 0.25f;
	public float mass = 20f;
	public Vector3 center = Vector3.zero;

	public bool isGrounded { get { return false; } }
	public float rpm { get { return 0f; } }

	internal override bool TakesPart { get { return false; } }

	public override Bounds bounds
	{
		get { return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * radius)); }
	}

	public void GetWorldPose(out Vector3 pos, out Quaternion quat)
	{
		pos = transform.TransformPoint(center);
		quat = transform.rotation;
	}

	public bool GetGroundHit(out WheelHit hit)
	{
		hit = default(WheelHit);
		return false;
	}
}
