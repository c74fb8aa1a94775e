// Stand-in for Unity's physics, plain: a non-kinematic Rigidbody moves by its velocity (gravity when
// useGravity) and stops at the ground where it falls onto it; when the bounds of two enabled colliders start to
// overlap and one has a Rigidbody, both get OnTriggerEnter (either is a trigger) or OnCollisionEnter.
// The camera's ScreenPointToRay is a plain top-down projection of the screen onto the field.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Moves non-kinematic bodies and raises enter events over axis-aligned bounds. Physics.Step
	/// moves bodies first, then tests each collider pair, keeping the touching set between steps so
	/// a message fires only on the step an overlap starts.
	/// </summary>
	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Vector3 point;
		public float distance;
	}

	public class Collision {
		public GameObject gameObject;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;

		/// <summary>
		/// Adds the force straight to velocity, ignoring mass and time step, unlike Unity's default
		/// force mode, which scales by both.
		/// </summary>
		public void AddForce(Vector3 force) { velocity = velocity + force; }
		/// <summary>
		/// Does nothing here; in Unity torque changes angular velocity.
		/// </summary>
		public void AddTorque(Vector3 torque) { }
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;

		// Half the size of the box around the collider, scaled.
		internal virtual Vector3 Extents { get { return Vector3.zero; } }

		internal Vector3 Center {
			get {
				Vector3 s = transform.lossyScale;
				return transform.position + new Vector3(center.x * s.x, center.y * s.y, center.z * s.z);
			}
		}

		internal Rigidbody attachedRigidbody {
			get {
				for (var t = transform; t != null; t = t.parent) {
					var rb = t.gameObject.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		internal bool Overlaps(Collider other) {
			Vector3 a = Center, b = other.Center, ea = Extents, eb = other.Extents;
			return Math.Abs(a.x - b.x) <= ea.x + eb.x && Math.Abs(a.y - b.y) <= ea.y + eb.y && Math.Abs(a.z - b.z) <= ea.z + eb.z;
		}

		// The ray against the collider's bounds.
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = default(RaycastHit);
			Vector3 c = Center, e = Extents;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { c.x - e.x, c.y - e.y, c.z - e.z }, hi = { c.x + e.x, c.y + e.y, c.z + e.z };
			float tmin = 0, tmax = maxDistance;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(d[i]) < 1e-8) {
					if (o[i] < lo[i] || o[i] > hi[i]) return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
				if (tmin > tmax) return false;
			}
			hitInfo.distance = tmin;
			hitInfo.point = ray.origin + ray.direction * tmin;
			return true;
		}
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;

		internal override Vector3 Extents {
			get {
				Vector3 s = transform.lossyScale;
				float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
				return new Vector3(r, r, r);
			}
		}
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;

		internal override Vector3 Extents {
			get {
				Vector3 s = transform.lossyScale;
				return new Vector3(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2, Math.Abs(size.z * s.z) / 2);
			}
		}
	}

	// Upright, along y.
	public class CapsuleCollider : Collider {
		public float radius = 0.5f;
		public float height = 2;

		internal override Vector3 Extents {
			get {
				Vector3 s = transform.lossyScale;
				float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z));
				return new Vector3(r, Math.Max(height / 2 * Math.Abs(s.y), r), r);
			}
		}
	}

	public class Camera : Behaviour {
		// The field point at the middle of the screen, and field units per screen pixel.
		public float centerX;
		public float centerZ;
		public float unitsPerPixel = 0.02f;

		public static Camera main {
			get {
				// Ignores whether the camera is enabled; Unity's main returns only an enabled
				// camera tagged MainCamera.
				var go = GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault(o => o.GetComponent<Camera>() != null);
				return go?.GetComponent<Camera>();
			}
		}

		public static Camera current { get { return main; } }

		public Ray ScreenPointToRay(Vector3 position) {
			float x = centerX + (position.x - Screen.width / 2f) * unitsPerPixel;
			float z = centerZ + (position.y - Screen.height / 2f) * unitsPerPixel;
			return new Ray(new Vector3(x, 100, z), new Vector3(0, -1, 0));
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			return new Vector3(Screen.width / 2f + (position.x - centerX) / unitsPerPixel, Screen.height / 2f + (position.z - centerZ) / unitsPerPixel, 0);
		}
	}

	public static class Physics {
		const float gravity = -9.81f;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset() { touching = new HashSet<(Collider, Collider)>(); }

		static List<T> Live<T>() where T : Component {
			var list = new List<T>();
			foreach (var o in Engine.objects)
				if (!o.destroyed && o.activeInHierarchy)
					foreach (var c in o.components)
						if (c is T t && !c.destroyed) list.Add(t);
			return list;
		}

		internal static GameObject UnderPointer(Vector3 screen) {
			var cam = Camera.main;
			if (cam == null) return null;
			Ray ray = cam.ScreenPointToRay(screen);
			Collider best = null;
			float bestDistance = float.MaxValue;
			foreach (var c in Live<Collider>())
				if (c.enabled && c.Raycast(ray, out RaycastHit hit, 1000) && hit.distance < bestDistance) {
					best = c;
					bestDistance = hit.distance;
				}
			return best?.gameObject;
		}

		internal static void Step(float dt) {
			if (dt <= 0) return;
			foreach (var rb in Live<Rigidbody>()) {
				if (rb.isKinematic) continue;
				if (rb.useGravity) rb.velocity.y += gravity * dt;
				Vector3 p = rb.transform.position + rb.velocity * dt;
				var col = rb.gameObject.GetComponent<Collider>();
				float bottom = col != null && col.enabled ? col.Extents.y - (col.Center.y - rb.transform.position.y) : 0;
				if (p.y < bottom) {
					p.y = bottom;
					// A body that falls onto the ground (not one merely resting there) stops on it.
					if (rb.velocity.y < -1) rb.velocity = Vector3.zero;
					if (rb.velocity.y < 0) rb.velocity.y = 0;
				}
				rb.transform.position = p;
			}
			var colliders = Live<Collider>().Where(c => c.enabled).ToList();
			var now = new HashSet<(Collider, Collider)>();
			var events = new List<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					Rigidbody ra = a.attachedRigidbody, rbB = b.attachedRigidbody;
					if (ra == null && rbB == null || ra == rbB) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && (ra == null || ra.isKinematic) && (rbB == null || rbB.isKinematic)) continue;
					if (!a.Overlaps(b)) continue;
					now.Add((a, b));
					if (!touching.Contains((a, b))) events.Add((a, b));
				}
			touching = now;
			// Only enter messages are sent here; Unity also sends stay and exit messages.
			foreach (var (a, b) in events) {
				if (a.destroyed || b.destroyed) continue;
				bool trigger = a.isTrigger || b.isTrigger;
				Send(a, b, trigger);
				Send(b, a, trigger);
			}
		}

		static void Send(Collider self, Collider other, bool trigger) {
			object arg = trigger ? (object)other : new Collision { gameObject = other.gameObject };
			string message = trigger ? "OnTriggerEnter" : "OnCollisionEnter";
			Engine.Notify(self.gameObject, message, arg);
			var rb = self.attachedRigidbody;
			if (rb != null && rb.gameObject != self.gameObject) Engine.Notify(rb.gameObject, message, arg);
		}
	}
}
