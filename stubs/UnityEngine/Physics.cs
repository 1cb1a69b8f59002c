// Stand-in for the Unity engine (namespace UnityEngine), so that the game's scripts run here:
// rigid bodies under gravity, box colliders, triggers and raycasts.
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;

		// where the segment from a to b first meets the box, from 0 to 1, or -1 if it doesn't
		internal float Hit (Vector3 a, Vector3 b) {
			N.Matrix4x4 inverse;
			if (!N.Matrix4x4.Invert (transform.world, out inverse)) return -1;
			var from = N.Vector3.Transform (a.v, inverse);
			var d = N.Vector3.Transform (b.v, inverse) - from;
			float enter = 0, leave = 1;
			for (var i = 0; i < 3; i++) {
				float h = size.v[i] / 2, p = from[i], s = d[i];
				if (System.Math.Abs (s) < 1e-9f) {
					if (p < -h || p > h) return -1;
					continue;
				}
				float t1 = (-h - p) / s, t2 = (h - p) / s;
				enter = System.Math.Max (enter, System.Math.Min (t1, t2));
				leave = System.Math.Min (leave, System.Math.Max (t1, t2));
				if (enter > leave) return -1;
			}
			return enter;
		}
	}

	public class Collision {
		public GameObject gameObject;
	}

	// a kinematic body has no velocity: only the scripts move it
	public class Rigidbody : Component {
		public Vector3 velocity;
		private bool kinematic;
		public bool isKinematic {
			get { return kinematic; }
			set {
				kinematic = value;
				if (value) velocity = Vector3.zero;
			}
		}
		internal List<Collider> contacts = new List<Collider> ();
	}

	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Transform transform;
	}

	public class Physics {
		private static IEnumerable<BoxCollider> boxes { get { return Engine.Active<BoxCollider> ().Where (c => c.enabled); } }

		// the nearest box on the ray
		public static bool Raycast (Ray ray, out RaycastHit hit, float distance) {
			hit = new RaycastHit ();
			var nearest = 2f;
			foreach (var box in boxes) {
				var t = box.Hit (ray.origin, ray.origin + ray.direction * distance);
				if (t < 0 || t >= nearest) continue;
				nearest = t;
				hit.transform = box.transform;
			}
			return nearest <= 1;
		}

		// one fixed step: bodies fall and move; the first overlap with a trigger calls OnTriggerEnter,
		// the first with a solid box calls OnCollisionEnter, and the body stops there
		internal static void Step () {
			foreach (var body in Engine.Active<Rigidbody> ()) {
				var from = body.transform.position;
				if (!body.isKinematic) {
					body.velocity.y -= 9.81f * Time.deltaTime;
					body.transform.position = from + body.velocity * Time.deltaTime;
				}
				var to = body.transform.position;
				var hits = boxes.Where (c => c.gameObject != body.gameObject).Select (c => (t: c.Hit (from, to), box: c)).Where (h => h.t >= 0).OrderBy (h => h.t).ToList ();
				var touching = new List<Collider> ();
				foreach (var (t, box) in hits) {
					var entered = !body.contacts.Contains (box);
					touching.Add (box);
					if (box.isTrigger) {
						if (entered) Engine.Send (body.gameObject, "OnTriggerEnter", box);
						continue;
					}
					if (!body.isKinematic) {
						body.transform.position = from + (to - from) * t;
						body.velocity = Vector3.zero;
					}
					if (entered) Engine.Send (body.gameObject, "OnCollisionEnter", new Collision { gameObject = box.gameObject });
					break;
				}
				body.contacts = touching;
			}
		}
	}
}
