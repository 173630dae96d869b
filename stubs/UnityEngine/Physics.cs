// Stand-in for the Unity engine: plain physics. Colliders are world-space boxes; rigidbodies are
// integrated each fixed step, stopped at solid surfaces, and told of triggers and collisions.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;

		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) if (t.rigidbody) return t.rigidbody; return null; }
		}

		public virtual Bounds bounds { get { return Box(Vector3.zero, Vector3.one); } }

		protected Bounds Box(Vector3 center, Vector3 size) { return transform.WorldBounds(new Bounds(center, size)); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		public override Bounds bounds { get { return Box(center, size); } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public override Bounds bounds { get { return Box(center, Vector3.one * radius * 2); } }
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		internal override void OnAdded() { MeshFilter f = GetComponent<MeshFilter>(); if (f) sharedMesh = f.sharedMesh; }
		public override Bounds bounds { get { return sharedMesh ? Box(sharedMesh.bounds.center, sharedMesh.bounds.size) : Box(Vector3.zero, Vector3.zero); } }
	}

	public class WheelCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, brakeTorque;
		public override Bounds bounds { get { return Box(center, Vector3.one * radius * 2); } }
	}

	public class Rigidbody : Component
	{
		public float mass = 1, drag, angularDrag = 0.05f;
		public Vector3 velocity, angularVelocity;
		public bool useGravity = true, isKinematic;
		internal Vector3 force, torque;

		public void AddForce(Vector3 f) { force += f; }
		public void AddForce(float x, float y, float z) { force += new Vector3(x, y, z); }
		public void AddRelativeForce(float x, float y, float z) { force += transform.TransformDirection(new Vector3(x, y, z)); }
		public void AddRelativeTorque(float x, float y, float z) { torque += transform.TransformDirection(new Vector3(x, y, z)); }

		public void AddExplosionForce(float power, Vector3 position, float radius, float upwardsModifier = 0)
		{
			Vector3 from = transform.position - (position - Vector3.up * upwardsModifier);
			if (from.magnitude <= radius) force += from.normalized * power * (1 - from.magnitude / radius);
		}
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
		public Collider collider;
		public ContactPoint[] contacts;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<string> ignored = new HashSet<string>(), touching = new HashSet<string>(), inside = new HashSet<string>();

		internal static void Reset() { ignored.Clear(); touching.Clear(); inside.Clear(); }

		static string Key(Collider a, Collider b) { return a.id + ":" + b.id; }

		static List<Collider> All()
		{
			return Host.Live<Collider>().Where(c => c.enabled).ToList();
		}

		public static void IgnoreCollision(Collider a, Collider b) { ignored.Add(Key(a, b)); ignored.Add(Key(b, a)); }

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray.origin, ray.direction, out hit, distance); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit) { return Raycast(start, end - start, out hit, (end - start).magnitude); }

		/// The nearest collider the ray enters within distance; a collider the ray starts inside is not hit, nor
		/// one on layer 2 ("Ignore Raycast"), as in Unity.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit { distance = Mathf.Infinity };
			Vector3 d = direction.normalized;
			foreach (Collider c in All().Where(c => c.gameObject.layer != 2))
			{
				Bounds b = c.bounds;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				int axis = 0;
				for (int i = 0; i < 3; i++)
				{
					if (Mathf.Abs(d[i]) < 1e-8f)
					{
						if (origin[i] < b.min[i] || origin[i] > b.max[i]) far = -1;
						continue;
					}
					float t1 = (b.min[i] - origin[i]) / d[i], t2 = (b.max[i] - origin[i]) / d[i];
					if (Mathf.Min(t1, t2) > near) { near = Mathf.Min(t1, t2); axis = i; }
					far = Mathf.Min(far, Mathf.Max(t1, t2));
				}
				if (near >= 0 && near <= far && near <= distance && near < hit.distance)
				{
					Vector3 n = Vector3.zero;
					if (axis == 0) n.x = -Mathf.Sign(d.x); else if (axis == 1) n.y = -Mathf.Sign(d.y); else n.z = -Mathf.Sign(d.z);
					hit = new RaycastHit { point = origin + d * near, normal = n, distance = near, collider = c };
				}
			}
			return hit.collider != null;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return All().Where(c => { Bounds b = c.bounds; return (Vector3.Max(b.min, Vector3.Min(position, b.max)) - position).magnitude <= radius; }).ToArray();
		}

		internal static void Step(float dt)
		{
			foreach (Rigidbody r in Host.Live<Rigidbody>())
			{
				if (r.isKinematic) continue;
				if (r.useGravity) r.velocity += gravity * dt;
				r.velocity = (r.velocity + r.force / r.mass * dt) * Mathf.Clamp01(1 - r.drag * dt);
				// Torque is divided by mass, where Unity divides it by the body's inertia tensor.
				r.angularVelocity = (r.angularVelocity + r.torque / r.mass * dt) * Mathf.Clamp01(1 - r.angularDrag * dt);
				r.force = r.torque = Vector3.zero;
				r.transform.position += r.velocity * dt;
				if (r.angularVelocity.sqrMagnitude > 0)
					r.transform.rotation = Quaternion.AngleAxis(r.angularVelocity.magnitude * Mathf.Rad2Deg * dt, r.angularVelocity) * r.transform.rotation;
			}
			List<Collider> all = All();
			HashSet<string> nowTouching = new HashSet<string>(), nowInside = new HashSet<string>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (!a || !b || ra == rb || ignored.Contains(Key(a, b))) continue;
					if (!ra || ra.isKinematic) { Collider c = a; a = b; b = c; Rigidbody r = ra; ra = rb; rb = r; }
					string key = Key(a, b);
					Bounds ba = a.bounds, bb = b.bounds;
					if (a.isTrigger || b.isTrigger)
					{
						if (!ba.Intersects(bb)) continue;
						nowInside.Add(key);
						if (inside.Contains(key)) continue;
						a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
						b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
					}
					else if (ra && !ra.isKinematic && new Bounds(ba.center, ba.size + Vector3.one * 0.01f).Intersects(bb))
					{
						nowTouching.Add(key);
						// push the moving body out along the axis of least overlap
						Vector3 push = Vector3.zero;
						float least = Mathf.Infinity;
						for (int k = 0; k < 3; k++)
						{
							float up = bb.max[k] - ba.min[k], down = ba.max[k] - bb.min[k], depth = Mathf.Min(up, down);
							if (depth < least) { least = depth; push = Vector3.zero; if (k == 0) push.x = up < down ? up : -down; else if (k == 1) push.y = up < down ? up : -down; else push.z = up < down ? up : -down; }
						}
						Vector3 normal = push.normalized, relative = ra.velocity - (rb ? rb.velocity : Vector3.zero);
						if (least > 0) ra.transform.position += push;
						if (Vector3.Dot(ra.velocity, normal) < 0) ra.velocity -= normal * Vector3.Dot(ra.velocity, normal);
						if (touching.Contains(key)) continue;
						Vector3 point = (Vector3.Max(ba.min, bb.min) + Vector3.Min(ba.max, bb.max)) / 2;
						a.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = b, relativeVelocity = relative, contacts = new[] { new ContactPoint { point = point, normal = normal } } }, SendMessageOptions.DontRequireReceiver);
						b.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = a, relativeVelocity = relative, contacts = new[] { new ContactPoint { point = point, normal = -normal } } }, SendMessageOptions.DontRequireReceiver);
					}
				}
			// Pairs that stop touching or overlapping are dropped with no OnCollisionExit or
			// OnTriggerExit, and no Stay messages are ever sent, unlike Unity, which sends all of
			// these.
			touching = nowTouching;
			inside = nowInside;
		}
	}
}
