// Stands in for the game engine: physics. Nothing is simulated: bodies and colliders keep the values set and
// forces change nothing. Sweeps of a sphere or capsule (Physics.CapsuleCast, Rigidbody.SweepTest) hit the
// enabled, non-trigger colliders of active objects in the loaded scenes (Sweeps); Physics.RaycastAll hits
// their enabled colliders, triggers too (as queries do by default); the other rays and overlaps hit nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force = 0,
		Acceleration = 5,
		Impulse = 1,
		VelocityChange = 2
	}

	public enum QueryTriggerInteraction
	{
		UseGlobal,
		Ignore,
		Collide
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public class Collision
	{
		public Collider collider { get; set; }
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		/// <summary>
		/// Colliders that do not override this, capsules among them, report a zero-size box at the
		/// transform's position, while Unity reports the world bounds of the collider's actual
		/// shape.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			return false;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		/// <summary>
		/// Rotation is not applied, because the size is only scaled by lossyScale, so a rotated box
		/// keeps its unrotated extents; Unity returns the axis-aligned box that encloses the
		/// rotated collider.
		/// </summary>
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		/// <summary>
		/// Only the X scale sizes the sphere here, while Unity scales the radius by the largest
		/// absolute axis of the scale.
		/// </summary>
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * radius * transform.lossyScale.x)); } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public int direction { get; set; } = 1;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		/// <summary>
		/// Setting this moves the transform at once, while in Unity setting Rigidbody.position
		/// moves the body and its transform only at the next physics step.
		/// </summary>
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce(Vector3 force) { }
		public void AddForce(Vector3 force, ForceMode mode) { }
		public void AddTorque(Vector3 torque) { }
		public void AddTorque(Vector3 torque, ForceMode mode) { }
		public void AddForceAtPosition(Vector3 force, Vector3 position) { }
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) { }
		public void WakeUp() { }
		public void Sleep() { }

		// Sweeps the body's first enabled capsule or sphere collider; colliders of the body itself and of
		// layers ignored against its own are passed, as are colliders it already touches.
		public bool SweepTest(Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			Collider[] own = GetComponentsInChildren<Collider>();
			foreach (Collider collider in own)
			{
				Vector3 center;
				float radius, halfHeight;
				if (!collider.enabled || collider.isTrigger || !Sweeps.Shape(collider, out center, out radius, out halfHeight))
				{
					continue;
				}
				int layer = collider.gameObject.layer;
				int mask = 0;
				for (int i = 0; i < 32; i++)
				{
					if (!Physics.GetIgnoreLayerCollision(layer, i)) mask |= 1 << i;
				}
				return Sweeps.Cast(center, radius, halfHeight, direction, maxDistance, mask, new List<Collider>(own), out hitInfo);
			}
			return false;
		}

		/// <summary>
		/// Unity returns every collider the sweep would hit, but this stub always returns an empty
		/// array, whatever the arguments.
		/// </summary>
		public RaycastHit[] SweepTestAll(Vector3 direction, float maxDistance) { return new RaycastHit[0]; }
		public RaycastHit[] SweepTestAll(Vector3 direction, float maxDistance, QueryTriggerInteraction queryTriggerInteraction) { return new RaycastHit[0]; }
		public RaycastHit[] SweepTestAll(Vector3 direction) { return SweepTestAll(direction, Mathf.Infinity); }
	}

	public class FixedJoint : Component
	{
		public Rigidbody connectedBody { get; set; }
	}

	public static class Physics
	{
		private static readonly bool[,] s_ignoredLayers = new bool[32, 32];

		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Miss(out hitInfo); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Miss(out hitInfo); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Miss(out hitInfo); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Miss(out hitInfo); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { return false; }
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) { return Sweeps.RayAll(ray, maxDistance, layerMask); }
		/// <summary>
		/// Only the vertical gap between point1 and point2 sets the straight part, swept as an
		/// upright capsule about their midpoint, so a tilted or lying capsule is not swept as Unity
		/// sweeps it; triggers are always passed, unlike Unity's default query.
		/// </summary>
		public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Sweeps.Cast((point1 + point2) * 0.5f, radius, Mathf.Abs(point1.y - point2.y) * 0.5f, direction, maxDistance, layerMask, null, out hitInfo);
		}
		/// <summary>
		/// Unity returns every collider the capsule passes, but this stub returns an empty array
		/// even where CapsuleCast reports a hit.
		/// </summary>
		public static RaycastHit[] CapsuleCastAll(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float maxDistance, int layerMask) { return new RaycastHit[0]; }
		public static RaycastHit[] CapsuleCastAll(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction) { return new RaycastHit[0]; }
		public static bool CheckSphere(Vector3 position, float radius) { return false; }
		public static bool CheckSphere(Vector3 position, float radius, int layerMask) { return false; }
		public static bool CheckSphere(Vector3 position, float radius, int layerMask, QueryTriggerInteraction queryTriggerInteraction) { return false; }
		public static Collider[] OverlapSphere(Vector3 position, float radius) { return new Collider[0]; }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) { return new Collider[0]; }

		/// <summary>
		/// The pair is not recorded, so the sweeps here still hit it, while Unity stops the two
		/// colliders from colliding with each other.
		/// </summary>
		public static void IgnoreCollision(Collider collider1, Collider collider2) { }
		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore) { }
		public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			if (layer1 < 0 || layer1 > 31 || layer2 < 0 || layer2 > 31) throw new ArgumentException("layer numbers must be between 0 and 31");
			s_ignoredLayers[layer1, layer2] = s_ignoredLayers[layer2, layer1] = ignore;
		}
		public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return s_ignoredLayers[layer1, layer2]; }

		internal static bool Miss(out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			return false;
		}
	}

	// The sweep tests: a sphere (a vertical capsule when halfHeight > 0) moved along a direction against the
	// colliders. Capsules standing upright (direction 1) are circles in the ground plane over their height,
	// spheres are spheres, boxes are their bounds grown by the radius.
	internal static class Sweeps
	{
		// The collider's centre, radius and half height of its straight part (0 for a sphere); false for
		// a box.
		internal static bool Shape(Collider collider, out Vector3 center, out float radius, out float halfHeight)
		{
			Vector3 scale = collider.transform.lossyScale;
			CapsuleCollider capsule = collider as CapsuleCollider;
			if (capsule != null)
			{
				center = collider.transform.TransformPoint(capsule.center);
				radius = capsule.radius * Mathf.Abs(scale.x);
				halfHeight = Mathf.Max(0f, capsule.height * Mathf.Abs(scale.y) * 0.5f - radius);
				return true;
			}
			SphereCollider sphere = collider as SphereCollider;
			if (sphere != null)
			{
				center = collider.transform.TransformPoint(sphere.center);
				radius = sphere.radius * Mathf.Abs(scale.x);
				halfHeight = 0f;
				return true;
			}
			center = Vector3.zero;
			radius = halfHeight = 0f;
			return false;
		}

		// The nearest hit within maxDistance, or false.
		internal static bool Cast(Vector3 origin, float radius, float halfHeight, Vector3 direction, float maxDistance, int layerMask, List<Collider> ignore, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			if (direction.sqrMagnitude < 1e-12f || maxDistance < 0f)
			{
				return false;
			}
			Vector3 dir = direction.normalized;
			bool found = false;
			foreach (Object o in EngineHost.FindLoadedObjects(typeof(Collider)))
			{
				Collider collider = (Collider)o;
				if (!collider.enabled || collider.isTrigger || (ignore != null && ignore.Contains(collider)) || (layerMask & (1 << collider.gameObject.layer)) == 0)
				{
					continue;
				}
				float distance;
				Vector3 normal;
				if (Hit(collider, origin, radius, halfHeight, dir, out distance, out normal) && distance <= maxDistance && (!found || distance < hitInfo.distance))
				{
					found = true;
					hitInfo = new RaycastHit { collider = collider, distance = distance, normal = normal, point = origin + dir * distance - normal * radius };
				}
			}
			return found;
		}

		// Every collider of the layers the ray passes through within maxDistance, triggers too (a capsule
		// standing upright taken as its upright cylinder with the caps' height).
		internal static RaycastHit[] RayAll(Ray ray, float maxDistance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			Vector3 dir = ray.direction;
			foreach (Object o in EngineHost.FindLoadedObjects(typeof(Collider)))
			{
				Collider collider = (Collider)o;
				if (!collider.enabled || (layerMask & (1 << collider.gameObject.layer)) == 0)
				{
					continue;
				}
				float distance;
				Vector3 normal, center;
				float radius, halfHeight;
				CapsuleCollider capsule = collider as CapsuleCollider;
				bool hit;
				if (capsule != null && capsule.direction == 1 && Shape(collider, out center, out radius, out halfHeight))
				{
					hit = Circle(new Vector2(ray.origin.x, ray.origin.z), new Vector2(dir.x, dir.z), new Vector2(center.x, center.z), radius, out distance, out normal)
					      && Mathf.Abs(ray.GetPoint(distance).y - center.y) <= halfHeight + radius;
				}
				else
				{
					hit = Hit(collider, ray.origin, 0f, 0f, dir, out distance, out normal);
				}
				if (hit && distance <= maxDistance)
				{
					hits.Add(new RaycastHit { collider = collider, distance = distance, normal = normal, point = ray.GetPoint(distance) });
				}
			}
			return hits.ToArray();
		}

		private static bool Hit(Collider collider, Vector3 origin, float radius, float halfHeight, Vector3 dir, out float distance, out Vector3 normal)
		{
			distance = 0f;
			normal = Vector3.zero;
			Vector3 center;
			float otherRadius, otherHalfHeight;
			if (!Shape(collider, out center, out otherRadius, out otherHalfHeight))
			{
				return BoxHit(collider.bounds, origin, radius, dir, out distance, out normal);
			}
			CapsuleCollider capsule = collider as CapsuleCollider;
			float r = radius + otherRadius;
			if (capsule != null && capsule.direction == 1)
			{
				// Upright capsule: the heights must overlap, then a circle in the ground plane.
				if (Mathf.Abs(origin.y - center.y) > halfHeight + otherHalfHeight + r)
				{
					return false;
				}
				return Circle(new Vector2(origin.x, origin.z), new Vector2(dir.x, dir.z), new Vector2(center.x, center.z), r, out distance, out normal);
			}
			// A sphere (or a capsule lying down, taken as its sphere).
			Vector3 m = origin - center;
			float b = Vector3.Dot(m, dir);
			float c = Vector3.Dot(m, m) - r * r;
			if (c <= 0f)
			{
				return false;
			}
			float disc = b * b - c;
			if (b > 0f || disc < 0f)
			{
				return false;
			}
			distance = -b - Mathf.Sqrt(disc);
			normal = (origin + dir * distance - center).normalized;
			return true;
		}

		// A moving point against a circle of radius r in the ground plane; d is the ground part of the unit
		// direction, so the distance found is along the 3D direction. Starting inside gives no hit.
		private static bool Circle(Vector2 o, Vector2 d, Vector2 c, float r, out float distance, out Vector3 normal)
		{
			distance = 0f;
			normal = Vector3.zero;
			Vector2 m = o - c;
			float a = Vector2.Dot(d, d);
			float cc = Vector2.Dot(m, m) - r * r;
			if (a < 1e-12f || cc <= 0f)
			{
				return false;
			}
			float b = Vector2.Dot(m, d);
			float disc = b * b - a * cc;
			if (b > 0f || disc < 0f)
			{
				return false;
			}
			distance = (-b - Mathf.Sqrt(disc)) / a;
			Vector2 n = (o + d * distance - c).normalized;
			normal = new Vector3(n.x, 0f, n.y);
			return true;
		}

		// A moving sphere against a box's bounds grown by the radius (slab test). Starting inside gives no hit.
		private static bool BoxHit(Bounds bounds, Vector3 origin, float radius, Vector3 dir, out float distance, out Vector3 normal)
		{
			distance = 0f;
			normal = Vector3.zero;
			Vector3 min = bounds.min - Vector3.one * radius, max = bounds.max + Vector3.one * radius;
			if (origin.x > min.x && origin.x < max.x && origin.y > min.y && origin.y < max.y && origin.z > min.z && origin.z < max.z)
			{
				return false;
			}
			float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
			int axisNear = -1;
			for (int axis = 0; axis < 3; axis++)
			{
				float o = origin[axis], d = dir[axis], lo = min[axis], hi = max[axis];
				if (Mathf.Abs(d) < 1e-9f)
				{
					if (o < lo || o > hi) return false;
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if (t1 > tNear) { tNear = t1; axisNear = axis; }
				tFar = Mathf.Min(tFar, t2);
				if (tNear > tFar) return false;
			}
			if (tNear < 0f || axisNear < 0)
			{
				return false;
			}
			distance = tNear;
			Vector3 n = Vector3.zero;
			n[axisNear] = dir[axisNear] > 0f ? -1f : 1f;
			normal = n;
			return true;
		}
	}
}
