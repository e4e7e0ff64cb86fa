// Stand-in for Unity's physics: not the real engine. Colliders are axis-aligned boxes, a Rigidbody
// moves by its velocity, overlaps send trigger and collision messages, casts find the nearest box.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Collider : Component {
		public bool isTrigger;
		internal virtual bool Bounds(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; return false; }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			return Physics.Cast(new[] { this }, ray.origin, ray.direction, maxDistance, out hitInfo);
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>
		/// The box keeps the world axes and ignores the object's rotation, unlike Unity's
		/// BoxCollider, which turns with its transform.
		/// </summary>
		internal override bool Bounds(out Vector3 min, out Vector3 max) {
			Vector3 c = transform.TransformPoint(center), s = Vector3.Scale(size, transform.lossyScale) * 0.5f;
			Vector3 half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
			min = c - half;
			max = c + half;
			return true;
		}
	}

	/// <summary>Only keeps its values; takes no part in overlaps or casts.</summary>
	public class WheelCollider : Collider {
		public float motorTorque { get; set; }
		public float brakeTorque { get; set; }
		public float steerAngle { get; set; }
		public float suspensionDistance { get; set; } = 0.3f;
		public float radius { get; set; } = 0.5f;
		public Vector3 center { get; set; }
		public float rpm { get; set; }
	}

	public class Rigidbody : Component {
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public bool isKinematic { get; set; }
		public Vector3 centerOfMass { get; set; }
	}

	public class Collision {
		public GameObject gameObject { get; internal set; }
	}

	public struct RaycastHit {
		public Vector3 point { get; internal set; }
		public Collider collider { get; internal set; }
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public static class Physics {
		internal static HashSet<Tuple<Collider, Collider>> contacts = new HashSet<Tuple<Collider, Collider>>();

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) {
			return Cast(Boxes(), start, (end - start).normalized, (end - start).magnitude, out hitInfo);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) {
			return Cast(Boxes(), origin, direction.normalized, distance, out hitInfo);
		}

		static Collider[] Boxes() {
			Vector3 min, max;
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>())
				.Where(c => c.Bounds(out min, out max)).ToArray();
		}

		/// <summary>The nearest box that the segment enters; a box that holds the start is not hit.</summary>
		internal static bool Cast(IEnumerable<Collider> colliders, Vector3 origin, Vector3 direction, float distance, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (Collider c in colliders) {
				Vector3 min, max;
				if (!c.Bounds(out min, out max)) continue;
				float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
				float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
				float enter = float.MinValue, exit = float.MaxValue;
				bool inside = true;
				for (int i = 0; i < 3; i++) {
					inside &= o[i] >= lo[i] && o[i] <= hi[i];
					if (Math.Abs(d[i]) < 1e-9f) {
						if (o[i] < lo[i] || o[i] > hi[i]) exit = float.MinValue;
						continue;
					}
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (inside || enter > exit || enter < 0 || enter > distance || enter >= best) continue;
				best = enter;
				hitInfo = new RaycastHit { point = origin + direction * enter, collider = c };
			}
			return best < float.MaxValue;
		}

		static Rigidbody BodyOf(Collider c) {
			for (Transform t = c.transform; t != null; t = t.parent) {
				Rigidbody body = t.GetComponent<Rigidbody>();
				if (body != null) return body;
			}
			return null;
		}

		/// <summary>Moves the bodies, then sends enter and exit messages for overlaps that began or ended.</summary>
		internal static void Step() {
			foreach (Rigidbody body in Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(b => b != null && !b.isKinematic)) {
				// Bodies only move by their velocity, with no gravity, forces or push-back on
				// contact, unlike Unity's Rigidbody, so they pass through other colliders.
				body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
			}
			Collider[] boxes = Boxes();
			var now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < boxes.Length; i++) {
				for (int j = i + 1; j < boxes.Length; j++) {
					Rigidbody a = BodyOf(boxes[i]), b = BodyOf(boxes[j]);
					if ((a == null && b == null) || a == b) continue;
					Vector3 min1, max1, min2, max2;
					boxes[i].Bounds(out min1, out max1);
					boxes[j].Bounds(out min2, out max2);
					if (min1.x < max2.x && min2.x < max1.x && min1.y < max2.y && min2.y < max1.y && min1.z < max2.z && min2.z < max1.z) {
						now.Add(Tuple.Create(boxes[i], boxes[j]));
					}
				}
			}
			foreach (var pair in now.Where(p => !contacts.Contains(p)).ToArray()) {
				bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
				Notify(pair.Item1, pair.Item2, trigger ? "OnTriggerEnter" : "OnCollisionEnter");
				Notify(pair.Item2, pair.Item1, trigger ? "OnTriggerEnter" : "OnCollisionEnter");
			}
			foreach (var pair in contacts.Where(p => !now.Contains(p) && p.Item1 != null && p.Item2 != null).ToArray()) {
				// Solid pairs that part send nothing here, unlike Unity, which sends
				// OnCollisionExit; no Stay messages are sent for any pair.
				if (!pair.Item1.isTrigger && !pair.Item2.isTrigger) continue;
				Notify(pair.Item1, pair.Item2, "OnTriggerExit");
				Notify(pair.Item2, pair.Item1, "OnTriggerExit");
			}
			contacts = now;
		}

		static void Notify(Collider self, Collider other, string message) {
			Rigidbody body = BodyOf(self), otherBody = BodyOf(other);
			object arg = other;
			if (message == "OnCollisionEnter") arg = new Collision { gameObject = otherBody != null ? otherBody.gameObject : other.gameObject };
			Engine.SendAll(self.gameObject, message, arg);
			if (body != null && body.gameObject != self.gameObject) Engine.SendAll(body.gameObject, message, arg);
		}
	}
}
