// Stand-in for the Unity engine: plain physics (rigidbodies, box and sphere bounds, contacts, ray and sphere casts).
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

	/// <summary>A body that gravity and forces move each physics step when it is not kinematic; no collision response.</summary>
	public sealed class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
		public float mass = 1f;

		public void AddForce(Vector3 force)
		{
			AddForce(force, ForceMode.Force);
		}

		public void AddForce(Vector3 force, ForceMode mode)
		{
			// The velocity changes at once in this stub, unlike Unity, which applies added forces
			// during the next physics step, so there a velocity read just after AddForce does not
			// yet show them.
			velocity += Change(force, mode);
		}

		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			// For Force and Impulse the torque is divided by the mass here, unlike Unity, which
			// uses the body's inertia tensor.
			angularVelocity += Change(torque, mode);
		}

		/// <summary>The force, plus the torque of applying it away from the body's position.</summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
		{
			AddForce(force, mode);
			AddTorque(Vector3.Cross(position - transform.position, force), mode);
		}

		/// <summary>A push away from the centre, fading to nothing at the radius (any distance when radius is 0).</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 d = transform.position - explosionPosition;
			float dist = d.magnitude;
			if (explosionRadius > 0f && dist > explosionRadius)
				return;
			float f = explosionRadius > 0f ? explosionForce * (1f - dist / explosionRadius) : explosionForce;
			AddForce((dist > 1e-5f ? d / dist : Vector3.up) * f, ForceMode.Force);
		}

		Vector3 Change(Vector3 v, ForceMode mode)
		{
			float m = mass > 0f ? mass : 1f;
			if (mode == ForceMode.Force)
				return v * (Time.fixedDeltaTime / m);
			if (mode == ForceMode.Acceleration)
				return v * Time.fixedDeltaTime;
			if (mode == ForceMode.Impulse)
				return v / m;
			return v;
		}
	}

	/// <summary>An axis-aligned box.</summary>
	public struct Bounds
	{
		public Vector3 center;
		public Vector3 extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			extents = size * 0.5f;
		}

		public Vector3 size { get { return extents * 2f; } set { extents = value * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		public bool Intersects(Bounds o)
		{
			Vector3 a = min;
			Vector3 b = max;
			Vector3 c = o.min;
			Vector3 d = o.max;
			return a.x <= d.x && b.x >= c.x && a.y <= d.y && b.y >= c.y && a.z <= d.z && b.z >= c.z;
		}

		public void Encapsulate(Bounds o)
		{
			Vector3 a = Vector3.Min(min, o.min);
			Vector3 b = Vector3.Max(max, o.max);
			center = (a + b) * 0.5f;
			extents = (b - a) * 0.5f;
		}
	}

	/// <summary>A collision shape; its bounds are a world box from the transform's position and lossyScale (rotation ignored).</summary>
	public class Collider : Component
	{
		internal bool mEnabled = true;
		public bool isTrigger;

		public bool enabled { get { return mEnabled; } set { mEnabled = value; } }

		public Bounds bounds { get { return new Bounds(transform.TransformPoint(LocalCenter()), Abs(Vector3.Scale(LocalSize(), transform.lossyScale))); } }

		/// <summary>The Rigidbody on this object or the nearest parent with one.</summary>
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.mParent)
				{
					Rigidbody r = t.mGameObject.GetComponent<Rigidbody>();
					if (r != null)
						return r;
				}
				return null;
			}
		}

		internal virtual Vector3 LocalCenter() { return Vector3.zero; }
		internal virtual Vector3 LocalSize() { return Vector3.one; }

		static Vector3 Abs(Vector3 v)
		{
			return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
		}
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Vector3 LocalCenter() { return center; }
		internal override Vector3 LocalSize() { return size; }
	}

	/// <summary>A sphere, tested as its bounding box (and as a sphere by ray casts).</summary>
	public sealed class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override Vector3 LocalCenter() { return center; }
		internal override Vector3 LocalSize() { return Vector3.one * (radius * 2f); }
	}

	/// <summary>A contact between two colliders.</summary>
	public struct ContactPoint
	{
		public Vector3 point;
	}

	/// <summary>What OnCollisionEnter receives: the other side of the contact.</summary>
	public sealed class Collision
	{
		public Collider collider;
		public Rigidbody rigidbody;
		public ContactPoint[] contacts;

		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	/// <summary>What a ray or sphere cast hit.</summary>
	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;

		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	/// <summary>A joint; it holds its settings only.</summary>
	public class Joint : Component
	{
		public float breakForce = float.PositiveInfinity;
	}

	public sealed class HingeJoint : Joint
	{
	}

	/// <summary>The physics step (gravity and velocity), contact messages and queries over collider bounds.</summary>
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		static HashSet<long> sTouching = new HashSet<long>();

		internal static void Clear()
		{
			sTouching.Clear();
		}

		static List<Collider> ActiveColliders()
		{
			List<Collider> list = new List<Collider>();
			for (int i = 0; i < EngineLoop.sComponents.Count; i++)
			{
				Collider c = EngineLoop.sComponents[i] as Collider;
				if (c != null && !c.mDestroyed && c.mEnabled && c.mGameObject.activeInHierarchy)
					list.Add(c);
			}
			return list;
		}

		/// <summary>Moves the bodies, then sends OnTriggerEnter / OnCollisionEnter to both sides of each new overlap.</summary>
		internal static void Simulate(float dt)
		{
			Dictionary<Rigidbody, Vector3> moved = new Dictionary<Rigidbody, Vector3>();
			Component[] comps = EngineLoop.sComponents.ToArray();
			for (int i = 0; i < comps.Length; i++)
			{
				Rigidbody r = comps[i] as Rigidbody;
				if (r == null || r.mDestroyed || r.isKinematic || !r.mGameObject.activeInHierarchy)
					continue;
				if (r.useGravity)
					r.velocity += gravity * dt;
				Vector3 step = r.velocity * dt;
				r.transform.position = r.transform.position + step;
				moved[r] = step;
				float w = r.angularVelocity.magnitude;
				if (w > 1e-6f)
					r.transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, r.angularVelocity) * r.transform.rotation;
			}
			List<Collider> cols = ActiveColliders();
			Bounds[] boxes = new Bounds[cols.Count];
			Rigidbody[] bodies = new Rigidbody[cols.Count];
			for (int i = 0; i < cols.Count; i++)
			{
				boxes[i] = cols[i].bounds;
				bodies[i] = cols[i].attachedRigidbody;
				Vector3 step;
				if (bodies[i] != null && moved.TryGetValue(bodies[i], out step))
				{
					Bounds before = boxes[i];
					before.center -= step;
					boxes[i].Encapsulate(before);
				}
			}
			HashSet<long> now = new HashSet<long>();
			List<int[]> entered = new List<int[]>();
			for (int i = 0; i < cols.Count; i++)
			{
				for (int j = i + 1; j < cols.Count; j++)
				{
					if ((bodies[i] == null && bodies[j] == null) || ReferenceEquals(bodies[i], bodies[j]) || !boxes[i].Intersects(boxes[j]))
						continue;
					long key = cols[i].mId < cols[j].mId ? ((long)cols[i].mId << 32) | (uint)cols[j].mId : ((long)cols[j].mId << 32) | (uint)cols[i].mId;
					now.Add(key);
					if (!sTouching.Contains(key))
						entered.Add(new int[] { i, j });
				}
			}
			sTouching = now;
			// Only new overlaps give messages: this stub never sends OnTriggerStay, OnTriggerExit,
			// OnCollisionStay or OnCollisionExit, which Unity sends for lasting and ended
			// contacts.
			for (int k = 0; k < entered.Count; k++)
			{
				Collider a = cols[entered[k][0]];
				Collider b = cols[entered[k][1]];
				if (a.isTrigger || b.isTrigger)
				{
					Deliver(a, bodies[entered[k][0]], "OnTriggerEnter", b);
					Deliver(b, bodies[entered[k][1]], "OnTriggerEnter", a);
				}
				else
				{
					Vector3 point = Middle(boxes[entered[k][0]], boxes[entered[k][1]]);
					Deliver(a, bodies[entered[k][0]], "OnCollisionEnter", MakeCollision(b, point));
					Deliver(b, bodies[entered[k][1]], "OnCollisionEnter", MakeCollision(a, point));
				}
			}
		}

		static void Deliver(Collider c, Rigidbody body, string message, object arg)
		{
			if (c.mDestroyed)
				return;
			EngineLoop.SendToObject(c.mGameObject, message, arg);
			if (body != null && !body.mDestroyed && !ReferenceEquals(body.mGameObject, c.mGameObject))
				EngineLoop.SendToObject(body.mGameObject, message, arg);
		}

		static Vector3 Middle(Bounds a, Bounds b)
		{
			Vector3 lo = Vector3.Max(a.min, b.min);
			Vector3 hi = Vector3.Min(a.max, b.max);
			return (lo + hi) * 0.5f;
		}

		static Collision MakeCollision(Collider other, Vector3 point)
		{
			Collision c = new Collision();
			c.collider = other;
			c.rigidbody = other.attachedRigidbody;
			c.contacts = new ContactPoint[1];
			c.contacts[0].point = point;
			return c;
		}

		/// <summary>OnMouseDown to the object whose collider the main camera's ray through the pointer hits first.</summary>
		internal static void SendMouseDown()
		{
			Camera cam = Camera.main;
			RaycastHit hit;
			if (cam != null && Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, cam.farClipPlane))
				EngineLoop.SendToObject(hit.collider.mGameObject, "OnMouseDown", null);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Cast(ray.origin, ray.direction, 0f, float.PositiveInfinity, out hitInfo);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			return Cast(ray.origin, ray.direction, 0f, maxDistance, out hitInfo);
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo)
		{
			return Cast(origin, direction, radius, float.PositiveInfinity, out hitInfo);
		}

		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance)
		{
			return Cast(ray.origin, ray.direction, radius, maxDistance, out hitInfo);
		}

		/// <summary>The nearest hit along the ray, against boxes grown by radius (spheres as spheres).</summary>
		static bool Cast(Vector3 origin, Vector3 direction, float radius, float maxDistance, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			if (dir == Vector3.zero)
				return false;
			List<Collider> cols = ActiveColliders();
			float best = maxDistance;
			bool found = false;
			for (int i = 0; i < cols.Count; i++)
			{
				Bounds b = cols[i].bounds;
				float t;
				SphereCollider s = cols[i] as SphereCollider;
				// A cast that starts inside a box or sphere hits it at distance 0 in this stub,
				// unlike Unity, whose Raycast and SphereCast do not report colliders the cast
				// starts inside.
				bool hit = s != null ? SphereHit(origin, dir, b.center, b.extents.x + radius, out t) : BoxHit(origin, dir, b.min - Vector3.one * radius, b.max + Vector3.one * radius, out t);
				if (hit && t <= best)
				{
					best = t;
					found = true;
					hitInfo.collider = cols[i];
					hitInfo.distance = t;
					hitInfo.point = origin + dir * t;
				}
			}
			return found;
		}

		static bool BoxHit(Vector3 o, Vector3 d, Vector3 lo, Vector3 hi, out float t)
		{
			float tmax = float.PositiveInfinity;
			t = 0f;
			return Slab(o.x, d.x, lo.x, hi.x, ref t, ref tmax) && Slab(o.y, d.y, lo.y, hi.y, ref t, ref tmax) && Slab(o.z, d.z, lo.z, hi.z, ref t, ref tmax);
		}

		/// <summary>Narrows [tmin, tmax] to where the ray is between lo and hi on one axis.</summary>
		static bool Slab(float o, float d, float lo, float hi, ref float tmin, ref float tmax)
		{
			if (Math.Abs(d) < 1e-9f)
				return o >= lo && o <= hi;
			float t1 = (lo - o) / d;
			float t2 = (hi - o) / d;
			tmin = Math.Max(tmin, Math.Min(t1, t2));
			tmax = Math.Min(tmax, Math.Max(t1, t2));
			return tmin <= tmax;
		}

		static bool SphereHit(Vector3 o, Vector3 d, Vector3 c, float r, out float t)
		{
			Vector3 m = o - c;
			float b = Vector3.Dot(m, d);
			float q = m.sqrMagnitude - r * r;
			t = 0f;
			if (q <= 0f)
				return true;
			float disc = b * b - q;
			if (b > 0f || disc < 0f)
				return false;
			t = -b - (float)Math.Sqrt(disc);
			return true;
		}

		/// <summary>The active colliders whose bounds come within radius of the position.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> cols = ActiveColliders();
			List<Collider> result = new List<Collider>();
			for (int i = 0; i < cols.Count; i++)
			{
				Bounds b = cols[i].bounds;
				Vector3 p = Vector3.Min(Vector3.Max(position, b.min), b.max);
				if ((p - position).sqrMagnitude <= radius * radius)
					result.Add(cols[i]);
			}
			return result.ToArray();
		}
	}
}
