// Stand-in for the Unity engine's physics, as little as the game leans on: sphere, box and capsule colliders and the
// CharacterController, Raycast / RaycastAll / OverlapSphere with layer masks, the layer-ignore matrix, OnTriggerEnter
// when a moving body first overlaps a collider, and Rigidbody flight (velocity, gravity, forces).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Colliders are reduced to a segment with a radius or a world axis-aligned box, and Step moves
	/// rigidbodies and raises only OnTriggerEnter. Unity differs: a rotated BoxCollider keeps its
	/// orientation there, OnTriggerStay, OnTriggerExit and collision messages are also sent, and
	/// bodies get contact responses. Here a body simply stops on a static solid.
	/// </summary>
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform => collider?.transform;
		public Rigidbody rigidbody => collider?.attachedRigidbody;
	}

	public class Collider : Component
	{
		public bool isTrigger;
		bool enabledFlag = true;
		public bool enabled
		{
			get => enabledFlag;
			set { if (enabledFlag != value) { enabledFlag = value; if (!value) Physics.Removed(this); } }
		}
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.gameObject.rigidbody) return t.gameObject.rigidbody;
				return null;
			}
		}
		public Bounds bounds
		{
			get
			{
				Shape(out Vector3 a, out Vector3 b, out float r, out Bounds box);
				if (r < 0) return box;
				Vector3 min = new Vector3(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Min(a.z, b.z)) - Vector3.one * r;
				Vector3 max = new Vector3(Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y), Mathf.Max(a.z, b.z)) + Vector3.one * r;
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}
		// A shape in world space: a segment a-b with radius r (sphere, capsule), or a box (r < 0).
		internal virtual void Shape(out Vector3 a, out Vector3 b, out float r, out Bounds box)
		{
			a = b = transform.position; r = -1; box = new Bounds(a, transform.lossyScale);
		}
		internal static float MaxAbs(Vector3 v) => Mathf.Max(Mathf.Abs(v.x), Mathf.Max(Mathf.Abs(v.y), Mathf.Abs(v.z)));
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override void Shape(out Vector3 a, out Vector3 b, out float r, out Bounds box)
		{
			a = b = transform.TransformPoint(center); r = radius * MaxAbs(transform.lossyScale); box = default;
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		internal override void Shape(out Vector3 a, out Vector3 b, out float r, out Bounds box)
		{
			Physics.Capsule(transform, center, radius, height, out a, out b, out r); box = default;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override void Shape(out Vector3 a, out Vector3 b, out float r, out Bounds box)
		{
			Vector3 min = Vector3.one * float.MaxValue, max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 p = transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1)));
				min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
				max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
			}
			a = b = default; r = -1; box = new Bounds((min + max) * 0.5f, max - min);
		}
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		public bool detectCollisions = true;
		/// <summary>
		/// Always true here. Unity reports whether the last Move touched ground below.
		/// </summary>
		public bool isGrounded => true;
		public Vector3 velocity { get; private set; }
		internal override void Shape(out Vector3 a, out Vector3 b, out float r, out Bounds box)
		{
			Physics.Capsule(transform, center, radius, height, out a, out b, out r); box = default;
		}
		// Walks on the ground: the height stays, as the game's flat ground would keep it.
		public bool SimpleMove(Vector3 speed)
		{
			// Unity's SimpleMove also applies gravity and returns whether the controller is
			// grounded. Here nothing pulls it down and the result is always true.
			speed.y = 0;
			Move(speed * Time.deltaTime);
			velocity = speed;
			return true;
		}
		public CollisionFlags Move(Vector3 motion)
		{
			// Moves straight through every collider and always reports Below. Unity's Move slides
			// along colliders and returns the sides actually hit.
			transform.position += motion;
			if (Time.deltaTime > 0) velocity = motion / Time.deltaTime;
			return CollisionFlags.Below;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, drag;
		public bool useGravity = true, isKinematic;
		public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
		public void AddForce(Vector3 force, ForceMode mode)
		{
			// Velocity changes at once, scaled by this frame's time. Unity gathers forces and
			// applies them in its next fixed physics step.
			float dt = Time.deltaTime > 0 ? Time.deltaTime : Engine.FrameTime;
			velocity += mode switch
			{
				ForceMode.Force => force * (dt / mass),
				ForceMode.Acceleration => force * dt,
				ForceMode.Impulse => force / mass,
				_ => force
			};
		}
		public void AddRelativeForce(Vector3 force) => AddRelativeForce(force, ForceMode.Force);
		public void AddRelativeForce(Vector3 force, ForceMode mode) => AddForce(transform.TransformDirection(force), mode);
		public void AddRelativeTorque(Vector3 torque) => angularVelocity += transform.TransformDirection(torque) / mass;
		/// <summary>
		/// The mode is ignored, and torque is divided by mass rather than by an inertia tensor,
		/// unlike Unity.
		/// </summary>
		public void AddRelativeTorque(Vector3 torque, ForceMode mode) => AddRelativeTorque(torque);
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 force, relativeForce;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public const int DefaultRaycastLayers = ~4;
		static readonly bool[,] ignore = new bool[32, 32];
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset() { Array.Clear(ignore, 0, ignore.Length); touching.Clear(); }

		public static void IgnoreLayerCollision(int layer1, int layer2) => IgnoreLayerCollision(layer1, layer2, true);
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignoreLayers)
		{
			ignore[layer1, layer2] = ignoreLayers;
			ignore[layer2, layer1] = ignoreLayers;
		}
		public static bool GetIgnoreLayerCollision(int layer1, int layer2) => ignore[layer1, layer2];

		internal static void Capsule(Transform t, Vector3 center, float radius, float height, out Vector3 a, out Vector3 b, out float r)
		{
			Vector3 s = t.lossyScale;
			r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.z));
			float half = Mathf.Max(0, height * Mathf.Abs(s.y) * 0.5f - r);
			Vector3 c = t.TransformPoint(center), up = t.up;
			a = c - up * half; b = c + up * half;
		}

		/// <summary>
		/// Tests activeSelf rather than activeInHierarchy, so a collider under an inactive parent
		/// is still found. Unity would skip it.
		/// </summary>
		static IEnumerable<Collider> Live() =>
			Engine.All<Collider>().Where(c => c.enabled && c.gameObject.activeSelf);

		internal static void Removed(Collider c) => touching.RemoveWhere(p => p.Item1 == (object)c || p.Item2 == (object)c);
		internal static void ActiveChanged(GameObject go)
		{
			if (!go.activeSelf) touching.RemoveWhere(p => p.Item1.gameObject == go || p.Item2.gameObject == go);
		}

		// ---- shapes ----
		static Vector3 ClosestOnSegment(Vector3 a, Vector3 b, Vector3 p)
		{
			Vector3 ab = b - a;
			float len = ab.sqrMagnitude;
			return len < 1e-9f ? a : a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / len);
		}
		static Vector3 Clamp(Bounds box, Vector3 p) => new Vector3(
			Mathf.Clamp(p.x, box.min.x, box.max.x), Mathf.Clamp(p.y, box.min.y, box.max.y), Mathf.Clamp(p.z, box.min.z, box.max.z));
		static float SegmentSegment(Vector3 a1, Vector3 b1, Vector3 a2, Vector3 b2)
		{
			Vector3 p = ClosestOnSegment(a1, b1, (a2 + b2) * 0.5f), q = default;
			for (int i = 0; i < 4; i++) { q = ClosestOnSegment(a2, b2, p); p = ClosestOnSegment(a1, b1, q); }
			return Vector3.Distance(p, q);
		}
		static float SegmentBox(Vector3 a, Vector3 b, Bounds box)
		{
			Vector3 p = ClosestOnSegment(a, b, box.center);
			for (int i = 0; i < 4; i++) p = ClosestOnSegment(a, b, Clamp(box, p));
			return Vector3.Distance(p, Clamp(box, p));
		}

		static bool Overlap(Collider x, Collider y)
		{
			x.Shape(out Vector3 a1, out Vector3 b1, out float r1, out Bounds box1);
			y.Shape(out Vector3 a2, out Vector3 b2, out float r2, out Bounds box2);
			if (r1 >= 0 && r2 >= 0) return SegmentSegment(a1, b1, a2, b2) <= r1 + r2;
			if (r1 >= 0) return SegmentBox(a1, b1, box2) <= r1;
			if (r2 >= 0) return SegmentBox(a2, b2, box1) <= r2;
			return box1.min.x <= box2.max.x && box2.min.x <= box1.max.x && box1.min.y <= box2.max.y
				&& box2.min.y <= box1.max.y && box1.min.z <= box2.max.z && box2.min.z <= box1.max.z;
		}

		static bool Raycast(Collider c, Ray ray, out float distance)
		{
			c.Shape(out Vector3 a, out Vector3 b, out float r, out Bounds box);
			distance = 0;
			if (r < 0)
			{
				// Because tmin starts at 0, a ray starting inside a box hits it at distance 0.
				// Unity's raycasts do not report a collider that contains the ray's origin.
				float tmin = 0, tmax = float.MaxValue;
				for (int i = 0; i < 3; i++)
				{
					float o = ray.origin[i], d = ray.direction[i], lo = box.min[i], hi = box.max[i];
					if (Mathf.Abs(d) < 1e-9f) { if (o < lo || o > hi) return false; continue; }
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					tmin = Mathf.Max(tmin, Mathf.Min(t1, t2));
					tmax = Mathf.Min(tmax, Mathf.Max(t1, t2));
					if (tmin > tmax) return false;
				}
				distance = tmin;
				return true;
			}
			// Sphere or capsule: the nearest approach of the ray to the segment, then back to the surface.
			Vector3 far = ray.GetPoint(100000f);
			Vector3 q = ClosestOnSegment(a, b, ray.origin), p = default;
			for (int i = 0; i < 6; i++) { p = ClosestOnSegment(ray.origin, far, q); q = ClosestOnSegment(a, b, p); }
			float miss = Vector3.Distance(p, q);
			if (miss > r) return false;
			float along = Vector3.Dot(q - ray.origin, ray.direction);
			distance = Mathf.Max(0, along - Mathf.Sqrt(r * r - miss * miss));
			return along >= -r;
		}

		// ---- queries ----
		public static RaycastHit[] RaycastAll(Ray ray) => RaycastAll(ray, float.PositiveInfinity, DefaultRaycastLayers);
		public static RaycastHit[] RaycastAll(Ray ray, float distance) => RaycastAll(ray, distance, DefaultRaycastLayers);
		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Live())
				if ((layerMask & 1 << c.gameObject.layer) != 0 && Raycast(c, ray, out float d) && d <= distance)
					hits.Add(new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) });
			return hits.ToArray();
		}
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask) =>
			RaycastAll(new Ray(origin, direction), distance, layerMask);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
			hitInfo = hits.OrderBy(h => h.distance).FirstOrDefault();
			return hits.Length > 0;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) => Raycast(ray, out hitInfo, distance, DefaultRaycastLayers);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) =>
			Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask);

		public static Collider[] OverlapSphere(Vector3 position, float radius) => OverlapSphere(position, radius, -1);
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Live())
			{
				if ((layerMask & 1 << c.gameObject.layer) == 0) continue;
				c.Shape(out Vector3 a, out Vector3 b, out float r, out Bounds box);
				float d = r >= 0 ? SegmentSegment(a, b, position, position) - r : Vector3.Distance(position, Clamp(box, position));
				if (d <= radius) found.Add(c);
			}
			return found.ToArray();
		}

		// ---- the physics step ----
		static bool IsBody(Collider c) => c is CharacterController || c.attachedRigidbody;

		// A body with a solid collider stops where it would go into a solid static one (a coin falling on the ground).
		static bool Landed(Rigidbody rb, Collider[] all) =>
			rb.GetComponent(typeof(Collider)) is Collider c && c.enabled && !c.isTrigger && all.Any(o => !o.isTrigger && !IsBody(o)
				&& !ignore[c.gameObject.layer, o.gameObject.layer] && Overlap(c, o));

		internal static void Step(float dt)
		{
			if (dt <= 0) return;
			Collider[] all = Live().ToArray();
			foreach (Rigidbody rb in Engine.All<Rigidbody>())
			{
				if (rb.isKinematic || !rb.gameObject.activeSelf) continue;
				if (rb.useGravity) rb.velocity += gravity * dt;
				if (rb.GetComponent(typeof(ConstantForce)) is ConstantForce cf && cf.enabled)
					rb.AddForce(cf.force + rb.transform.TransformDirection(cf.relativeForce));
				if (rb.drag > 0) rb.velocity *= Mathf.Max(0, 1 - rb.drag * dt);
				rb.transform.position += rb.velocity * dt;
				if (Landed(rb, all)) { rb.transform.position -= rb.velocity * dt; rb.velocity = Vector3.zero; }
				if (rb.angularVelocity.sqrMagnitude > 0)
					rb.transform.rotation = Quaternion.AngleAxis(rb.angularVelocity.magnitude * dt * Mathf.Rad2Deg, rb.angularVelocity) * rb.transform.rotation;
			}
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider x = all[i], y = all[j];
					if (!x.isTrigger && !y.isTrigger || !IsBody(x) && !IsBody(y)) continue;
					if (ignore[x.gameObject.layer, y.gameObject.layer] || x.attachedRigidbody != null && x.attachedRigidbody == y.attachedRigidbody) continue;
					if (!Overlap(x, y)) continue;
					now.Add((x, y));
					if (!touching.Contains((x, y))) entered.Add((x, y));
				}
			touching.Clear();
			touching.UnionWith(now);
			foreach ((Collider x, Collider y) in entered)
			{
				if (x.destroyed || y.destroyed || !x.enabled || !y.enabled) continue;
				SendTrigger(x, y);
				if (!x.destroyed && !y.destroyed) SendTrigger(y, x);
			}
		}

		static void SendTrigger(Collider self, Collider other)
		{
			if (!self.gameObject.activeSelf) return;
			self.gameObject.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
			Rigidbody rb = self.attachedRigidbody;
			if (rb && rb.gameObject != self.gameObject) rb.gameObject.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
		}
	}
}
