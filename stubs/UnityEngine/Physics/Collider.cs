// Stand-in for UnityEngine.Collider and its shapes: world-aligned boxes used by Physics queries and overlaps.
namespace UnityEngine;
public class Collider : Component
{
	public bool enabled = true;
	public bool isTrigger;

	public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

	public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

	internal virtual bool TakesPart { get { return true; } }

	internal Vector3 ClosestPointOnBounds(Vector3 position)
	{
		Bounds b = bounds;
		Vector3 min = b.min, max = b.max;
		return new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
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

/// <summary>
/// Keeps the base zero-size box at its position; Unity's TerrainCollider bounds span the terrain.
/// </summary>
public class TerrainCollider : Collider { }

public class WheelCollider : Collider
{
	public float motorTorque;
	public float brakeTorque;

	internal override bool TakesPart { get { return false; } }
}
