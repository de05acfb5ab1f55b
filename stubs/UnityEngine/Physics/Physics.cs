// Stand-in for UnityEngine.Physics: ray and sphere queries against collider bounds, rigidbody integration and overlap messages.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine;
public static class Physics
{
	private const int DefaultRaycastLayers = -5;

	public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

	private struct Pair
	{
		public Collider A, B;
		public Pair(Collider a, Collider b) { A = a; B = b; }
	}

	private sealed class PairComparer : IEqualityComparer<Pair>
	{
		public bool Equals(Pair x, Pair y)
		{
			return (ReferenceEquals(x.A, y.A) && ReferenceEquals(x.B, y.B)) || (ReferenceEquals(x.A, y.B) && ReferenceEquals(x.B, y.A));
		}

		public int GetHashCode(Pair p) { return RuntimeHelpers.GetHashCode(p.A) ^ RuntimeHelpers.GetHashCode(p.B); }
	}

	private static Dictionary<Pair, bool> _touching = new Dictionary<Pair, bool>(new PairComparer());

	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
	{
		List<RaycastHit> hits = Cast(origin, direction, 0f, maxDistance, layerMask);
		hitInfo = hits.Count > 0 ? hits[0] : default(RaycastHit);
		return hits.Count > 0;
	}

	public static bool Raycast(Ray ray, out RaycastHit hitInfo)
	{
		return Raycast(ray.origin, ray.direction, out hitInfo);
	}

	public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask)
	{
		return Cast(origin, direction, radius, maxDistance, layerMask).ToArray();
	}

	public static void Simulate(float step)
	{
		List<GameObject> objects = SceneObjects();
		foreach (GameObject go in objects)
		{
			if (go == null || !go.activeInHierarchy) continue;
			// Only moves bodies by their velocities; unlike Unity, nothing separates bodies that
			// overlap.
			foreach (Rigidbody rb in go.GetComponents<Rigidbody>())
			{
				if (rb != null) rb.Integrate(step, gravity);
			}
		}

		List<Collider> colliders = new List<Collider>();
		List<Bounds> boxes = new List<Bounds>();
		List<Rigidbody> bodies = new List<Rigidbody>();
		foreach (GameObject go in objects)
		{
			if (go == null || !go.activeInHierarchy) continue;
			foreach (Collider c in go.GetComponents<Collider>())
			{
				if (c == null || !c.enabled || !c.TakesPart) continue;
				colliders.Add(c);
				boxes.Add(c.bounds);
				bodies.Add(c.attachedRigidbody);
			}
		}

		Dictionary<Pair, bool> now = new Dictionary<Pair, bool>(new PairComparer());
		List<Pair> entered = new List<Pair>();
		for (int i = 0; i < colliders.Count; i++)
		{
			for (int j = i + 1; j < colliders.Count; j++)
			{
				Rigidbody ra = bodies[i], rb = bodies[j];
				// Any Rigidbody qualifies here, kinematic or not; Unity sends no collision
				// messages between a kinematic body and a static or kinematic collider.
				if (ra == null && rb == null) continue;
				if (ra != null && ReferenceEquals(ra, rb)) continue;
				// Tests world-aligned bounds, not the colliders' shapes as Unity does, so rotated
				// boxes may touch here and not in Unity.
				if (!Overlaps(boxes[i], boxes[j])) continue;
				Pair p = new Pair(colliders[i], colliders[j]);
				bool wasTrigger;
				if (_touching.TryGetValue(p, out wasTrigger))
				{
					now[p] = wasTrigger;
				}
				else
				{
					now[p] = colliders[i].isTrigger || colliders[j].isTrigger;
					entered.Add(p);
				}
			}
		}

		List<KeyValuePair<Pair, bool>> exited = new List<KeyValuePair<Pair, bool>>();
		foreach (KeyValuePair<Pair, bool> kv in _touching)
		{
			if (now.ContainsKey(kv.Key)) continue;
			if (StillThere(kv.Key.A) && StillThere(kv.Key.B)) exited.Add(kv);
		}
		_touching = now;

		// Only Enter and Exit messages are sent; Unity also sends OnTriggerStay and
		// OnCollisionStay each step a pair keeps touching.
		foreach (Pair p in entered)
		{
			if (now[p]) SendTrigger(p.A, p.B, "OnTriggerEnter");
			else SendCollision(p.A, p.B, "OnCollisionEnter");
		}
		foreach (KeyValuePair<Pair, bool> kv in exited)
		{
			if (kv.Value) SendTrigger(kv.Key.A, kv.Key.B, "OnTriggerExit");
			else SendCollision(kv.Key.A, kv.Key.B, "OnCollisionExit");
		}
	}

	public static void Reset()
	{
		_touching = new Dictionary<Pair, bool>(new PairComparer());
		gravity = new Vector3(0f, -9.81f, 0f);
	}

	private static bool StillThere(Collider c)
	{
		return c != null && c.enabled && c.gameObject != null && c.gameObject.activeInHierarchy;
	}

	private static void SendTrigger(Collider a, Collider b, string message)
	{
		foreach (GameObject go in Receivers(a)) Send(go, message, b);
		foreach (GameObject go in Receivers(b)) Send(go, message, a);
	}

	private static void SendCollision(Collider a, Collider b, string message)
	{
		if (a == null || b == null) return;
		Vector3 point = OverlapCentre(a.bounds, b.bounds);
		// One contact at the centre of the bounds overlap; Unity reports the real contact points.
		Collision forA = new Collision(b, new[] { new ContactPoint(point) });
		Collision forB = new Collision(a, new[] { new ContactPoint(point) });
		foreach (GameObject go in Receivers(a)) Send(go, message, forA);
		foreach (GameObject go in Receivers(b)) Send(go, message, forB);
	}

	private static List<GameObject> Receivers(Collider c)
	{
		List<GameObject> list = new List<GameObject>();
		if (c == null) return list;
		GameObject own = c.gameObject;
		if (own != null) list.Add(own);
		Rigidbody rb = c.attachedRigidbody;
		if (rb != null && rb.gameObject != null && !ReferenceEquals(rb.gameObject, own)) list.Add(rb.gameObject);
		return list;
	}

	private static void Send(GameObject go, string message, object arg)
	{
		if (go == null || !go.activeInHierarchy) return;
		Engine.SendMessageTo(go, message, arg);
	}

	private static List<GameObject> SceneObjects()
	{
		return new List<GameObject>(Engine.Objects);
	}

	private static List<Collider> QueryColliders(int layerMask)
	{
		List<Collider> result = new List<Collider>();
		foreach (GameObject go in SceneObjects())
		{
			if (go == null || !go.activeInHierarchy) continue;
			if ((layerMask & (1 << go.layer)) == 0) continue;
			foreach (Collider c in go.GetComponents<Collider>())
			{
				if (c == null || !c.enabled || !c.TakesPart) continue;
				result.Add(c);
			}
		}
		return result;
	}

	private static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask)
	{
		List<RaycastHit> hits = new List<RaycastHit>();
		float len = direction.magnitude;
		if (len < 1e-9f || maxDistance < 0f || float.IsNaN(len)) return hits;
		Vector3 dir = direction / len;
		foreach (Collider c in QueryColliders(layerMask))
		{
			// Casts hit the world-aligned bounds rather than the collider's shape as in Unity.
			Bounds b = c.bounds;
			float t;
			if (radius > 0f)
			{
				Vector3 closest = c.ClosestPointOnBounds(origin);
				if ((closest - origin).sqrMagnitude <= radius * radius)
				{
					hits.Add(new RaycastHit(c, Vector3.zero, 0f));
					continue;
				}
				Bounds grown = new Bounds(b.center, b.size + Vector3.one * (2f * radius));
				if (!RayBox(origin, dir, grown, maxDistance, out t)) continue;
				Vector3 centre = origin + dir * t;
				hits.Add(new RaycastHit(c, c.ClosestPointOnBounds(centre), t));
			}
			else
			{
				if (!RayBox(origin, dir, b, maxDistance, out t)) continue;
				hits.Add(new RaycastHit(c, origin + dir * t, t));
			}
		}
		hits.Sort((x, y) => x.distance.CompareTo(y.distance));
		return hits;
	}

	private static bool RayBox(Vector3 origin, Vector3 dir, Bounds b, float maxDistance, out float distance)
	{
		distance = 0f;
		Vector3 min = b.min, max = b.max;
		float[] o = { origin.x, origin.y, origin.z };
		float[] d = { dir.x, dir.y, dir.z };
		float[] lo = { min.x, min.y, min.z };
		float[] hi = { max.x, max.y, max.z };
		float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
		int axis = -1;
		for (int i = 0; i < 3; i++)
		{
			if (Mathf.Abs(d[i]) < 1e-12f)
			{
				if (o[i] < lo[i] || o[i] > hi[i]) return false;
				continue;
			}
			float t1 = (lo[i] - o[i]) / d[i];
			float t2 = (hi[i] - o[i]) / d[i];
			if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
			if (t1 > tmin) { tmin = t1; axis = i; }
			if (t2 < tmax) tmax = t2;
			if (tmin > tmax) return false;
		}
		if (axis < 0 || tmin < 0f || tmin > maxDistance) return false;
		distance = tmin;
		return true;
	}

	private static bool Overlaps(Bounds a, Bounds b)
	{
		Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
		return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
	}

	private static Vector3 OverlapCentre(Bounds a, Bounds b)
	{
		Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
		Vector3 lo = new Vector3(Mathf.Max(amin.x, bmin.x), Mathf.Max(amin.y, bmin.y), Mathf.Max(amin.z, bmin.z));
		Vector3 hi = new Vector3(Mathf.Min(amax.x, bmax.x), Mathf.Min(amax.y, bmax.y), Mathf.Min(amax.z, bmax.z));
		return (lo + hi) * 0.5f;
	}
}
