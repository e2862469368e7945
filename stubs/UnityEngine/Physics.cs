// Stand-in for the engine's physics: rigid bodies moved by velocity and forces on the fixed step,
// wheels that push their body, axis-aligned box colliders with trigger and collision messages, and
// ray casts. No gravity, no turned boxes; the only solving is a solid box with no body holding a
// moving one out, and wheels keeping their body on the road.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration }
	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezeRotationX = 16, FreezeRotationZ = 64 }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		internal Vector3 acceleration, angularAcceleration;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			acceleration += mode == ForceMode.Force ? force / mass : force;
		}
		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force); }
		public void AddTorque(Vector3 torque) { angularAcceleration += torque / mass; }
	}

	public class Collider : Component
	{
		public bool isTrigger;
		bool enabled_ = true;
		public bool enabled { get { return enabled_; } set { enabled_ = value; } }
		public Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position + Vector3.Scale(s, center), new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), Math.Abs(s.z * size.z)));
			}
		}
	}

	public struct WheelHit
	{
		public Vector3 point;
		public float forwardSlip;
	}

	/// <summary>Its motor torque pushes its body forward, its brake torque holds it back; rpm follows the speed.</summary>
	public class WheelCollider : Collider
	{
		public float radius = 0.5f, suspensionDistance = 0.3f, motorTorque, brakeTorque, rpm;
		/// <summary>The road is flat and always under the wheel.</summary>
		public bool GetGroundHit(out WheelHit hit)
		{
			hit = new WheelHit { point = transform.position - transform.up * radius };
			return true;
		}
	}

	public struct ContactPoint { public Vector3 point; }

	public class Collision
	{
		public Collider collider;
		public Rigidbody rigidbody;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public struct LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		/// <summary>Each new layer name gets the next free number from 8.</summary>
		public static int NameToLayer(string name)
		{
			if (!layers.TryGetValue(name, out int layer)) layers[name] = layer = Math.Max(7, layers.Values.Max()) + 1;
			return layer;
		}
		public static int GetMask(params string[] names) { return names.Aggregate(0, (m, n) => m | 1 << NameToLayer(n)); }
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~4;
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		static bool Live(Collider c) { return !c.destroyed && c.enabled && !(c is WheelCollider) && c.gameObject.activeInHierarchy; }

		internal static void Step(float dt)
		{
			foreach (Rigidbody rb in Engine.bodies.ToList())
				if (!rb.destroyed && !rb.isKinematic && rb.gameObject.activeInHierarchy) Move(rb, dt);
			Contacts();
		}

		static void Move(Rigidbody rb, float dt)
		{
			WheelCollider[] wheels = rb.GetComponentsInChildren<WheelCollider>();
			if (wheels.Length > 0)
			{
				// Wheels grip the road: the body keeps only its speed along its own heading.
				Vector3 forward = rb.transform.forward;
				float speed = Vector3.Dot(rb.velocity, forward);
				speed += wheels.Sum(w => w.motorTorque / w.radius) / rb.mass * dt;
				speed = Mathf.MoveTowards(speed, 0f, wheels.Sum(w => w.brakeTorque / w.radius) / rb.mass * dt);
				rb.velocity = forward * speed;
				foreach (WheelCollider w in wheels) w.rpm = speed / (2f * Mathf.PI * w.radius) * 60f;
			}
			rb.velocity = (rb.velocity + rb.acceleration * dt) * Mathf.Clamp01(1f - rb.drag * dt);
			rb.angularVelocity = (rb.angularVelocity + rb.angularAcceleration * dt) * Mathf.Clamp01(1f - rb.angularDrag * dt);
			rb.acceleration = rb.angularAcceleration = Vector3.zero;
			rb.transform.position += rb.velocity * dt;
			// With no gravity, the flat road at height 0 keeps a wheeled body on it.
			if (wheels.Length > 0) rb.transform.position = new Vector3(rb.transform.position.x, 0f, rb.transform.position.z);
			if (rb.angularVelocity.sqrMagnitude > 0f) rb.transform.rotation = Quaternion.Euler(rb.angularVelocity * (Mathf.Rad2Deg * dt)) * rb.transform.rotation;
		}

		/// <summary>Pairs of boxes, one with a body, that begin or stop overlapping get the trigger or collision messages.</summary>
		static void Contacts()
		{
			Collider[] live = Engine.colliders.Where(Live).ToArray();
			Bounds[] box = live.Select(c => c.bounds).ToArray();
			Rigidbody[] body = live.Select(c => c.attachedRigidbody).ToArray();
			var now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < live.Length; i++)
				for (int j = i + 1; j < live.Length; j++)
				{
					if ((body[i] == null && body[j] == null) || ReferenceEquals(body[i], body[j]) || !box[i].Intersects(box[j])) continue;
					var pair = Tuple.Create(live[i], live[j]);
					now.Add(pair);
					if (!touching.Contains(pair)) Message(pair, "Enter", box[i], box[j]);
				}
			foreach (var pair in touching.Where(p => !now.Contains(p) && Live(p.Item1) && Live(p.Item2)).ToList()) Message(pair, "Exit", pair.Item1.bounds, pair.Item2.bounds);
			touching = now;
			foreach (var pair in now) { HoldOut(pair.Item1, pair.Item2); HoldOut(pair.Item2, pair.Item1); }
		}

		/// <summary>A solid box with no body stops a moving one: it is pushed back along the shallower of x and z, still touching.</summary>
		static void HoldOut(Collider moving, Collider wall)
		{
			Rigidbody rb = moving.attachedRigidbody;
			if (moving.isTrigger || wall.isTrigger || wall.attachedRigidbody != null || rb == null || rb.isKinematic) return;
			Bounds a = moving.bounds, b = wall.bounds;
			float dx = Math.Min(a.max.x - b.min.x, b.max.x - a.min.x), dz = Math.Min(a.max.z - b.min.z, b.max.z - a.min.z);
			float depth = Math.Min(dx, dz) - 0.01f, side = (dx <= dz ? a.center.x < b.center.x : a.center.z < b.center.z) ? -1f : 1f;
			if (depth > 0f) rb.transform.position += (dx <= dz ? Vector3.right : Vector3.forward) * (side * depth);
		}

		static void Message(Tuple<Collider, Collider> pair, string phase, Bounds a, Bounds b)
		{
			Collider x = pair.Item1, y = pair.Item2;
			if (x.isTrigger || y.isTrigger)
			{
				Deliver(x, "OnTrigger" + phase, y);
				Deliver(y, "OnTrigger" + phase, x);
				return;
			}
			Vector3 point = (Vector3.Max(a.min, b.min) + Vector3.Min(a.max, b.max)) * 0.5f;
			Vector3 vx = x.attachedRigidbody ? x.attachedRigidbody.velocity : Vector3.zero;
			Vector3 vy = y.attachedRigidbody ? y.attachedRigidbody.velocity : Vector3.zero;
			var contacts = new[] { new ContactPoint { point = point } };
			Deliver(x, "OnCollision" + phase, new Collision { collider = y, rigidbody = y.attachedRigidbody, relativeVelocity = vx - vy, contacts = contacts });
			Deliver(y, "OnCollision" + phase, new Collision { collider = x, rigidbody = x.attachedRigidbody, relativeVelocity = vy - vx, contacts = contacts });
		}

		/// <summary>To the collider's object, and to its body's object when that is another one.</summary>
		static void Deliver(Collider to, string message, object other)
		{
			if (to.destroyed) return;
			Rigidbody rb = to.attachedRigidbody;
			Engine.Send(to.gameObject, message, other, false);
			if (rb != null && rb.gameObject != to.gameObject) Engine.Send(rb.gameObject, message, other, false);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			Vector3 d = direction.normalized;
			foreach (Collider c in Engine.colliders.Where(Live))
			{
				if ((layerMask & 1 << c.gameObject.layer) == 0) continue;
				Bounds b = c.bounds;
				if (b.Contains(origin)) continue;
				float near = 0f, far = maxDistance;
				for (int k = 0; k < 3 && near <= far; k++)
				{
					if (Math.Abs(d[k]) < 1e-6f) { if (origin[k] < b.min[k] || origin[k] > b.max[k]) near = far + 1; continue; }
					float t1 = (b.min[k] - origin[k]) / d[k], t2 = (b.max[k] - origin[k]) / d[k];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near < hitInfo.distance) hitInfo = new RaycastHit { collider = c, distance = near, point = origin + d * near };
			}
			return hitInfo.collider != null;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, LayerMask layerMask)
		{
			return Raycast(origin, direction, out hitInfo, maxDistance, layerMask.value);
		}
	}
}
