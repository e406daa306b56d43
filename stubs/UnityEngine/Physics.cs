// Stand-in for Unity's physics (UnityEngine): rigidbodies keep their state and colliders are boxes
// for raycasts, but nothing integrates motion; contacts and triggers are the host's to deliver
// with SendMessage.
using System;

namespace UnityEngine {
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	[Flags]
	public enum RigidbodyConstraints {
		None = 0,
		FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;
		public bool useGravity = true;
		public bool isKinematic;
		public RigidbodyConstraints constraints;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		public void MovePosition (Vector3 position) { transform.position = position; }

		// Forces change the velocity at once, as impulses.
		public void AddForce (Vector3 force, ForceMode mode) { velocity += Change (force, mode); }
		public void AddForce (float x, float y, float z, ForceMode mode) { AddForce (new Vector3 (x, y, z), mode); }
		public void AddTorque (Vector3 torque, ForceMode mode) { angularVelocity += Change (torque, mode); }
		public void AddTorque (Vector3 torque) { AddTorque (torque, ForceMode.Force); }
		public void AddTorque (float x, float y, float z) { AddTorque (new Vector3 (x, y, z)); }

		Vector3 Change (Vector3 v, ForceMode mode) {
			return mode == ForceMode.Acceleration || mode == ForceMode.VelocityChange ? v : v / mass;
		}

		public bool IsSleeping () { return velocity.sqrMagnitude < 0.0001f && angularVelocity.sqrMagnitude < 0.0001f; }
	}

	public class Collider : Component {
		public bool isTrigger;

		internal virtual Vector3 Size { get { return Vector3.one; } }
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;

		internal override Vector3 Size { get { return size; } }
	}

	public class ConstantForce : Behaviour {
		public Vector3 torque;
	}

	public class Collision {
		public Collision (GameObject other) { gameObject = other; }   // host's part: a contact to deliver

		public GameObject gameObject { get; private set; }
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics {
		// The nearest active collider along the ray; each is a box around its position. A ray
		// that starts inside a box does not hit it, and layer 2 (Ignore Raycast) is skipped.
		public static bool Raycast (Ray ray, out RaycastHit hit) {
			hit = new RaycastHit ();
			float best = float.MaxValue;
			foreach (GameObject go in Host.objects) {
				if (go.layer == 2 || !go.activeInHierarchy) continue;
				foreach (Component c in go.components) {
					Collider col = c as Collider;
					if (col == null) continue;
					float t;
					if (Enter (ray, col, out t) && t < best) {
						best = t;
						hit.collider = col;
						hit.distance = t;
						hit.point = ray.origin + ray.direction * t;
					}
				}
			}
			return hit.collider != null;
		}

		static bool Enter (Ray ray, Collider col, out float t) {
			Transform tr = col.transform;
			Vector3 half = Vector3.Scale (col.Size, tr.lossyScale) / 2;
			Vector3 c = tr.position;
			float[] o = { ray.origin.x - c.x, ray.origin.y - c.y, ray.origin.z - c.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] h = { Math.Abs (half.x), Math.Abs (half.y), Math.Abs (half.z) };
			float near = float.MinValue, far = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs (d[i]) < 1e-9) {
					if (Math.Abs (o[i]) > h[i]) { t = 0; return false; }
					continue;
				}
				float a = (-h[i] - o[i]) / d[i], b = (h[i] - o[i]) / d[i];
				near = Math.Max (near, Math.Min (a, b));
				far = Math.Min (far, Math.Max (a, b));
			}
			t = near;
			return near <= far && near >= 0;
		}
	}
}
