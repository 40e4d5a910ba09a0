// Stand-in for the Unity engine (not Unity's code): physics with boxes aligned with the world axes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	// A box centred on its object, its size scaled by the object's world scale.
	public abstract class Collider : Behaviour {
		internal abstract Vector3 Extent { get; }
		internal Vector3 Half => Vector3.Scale (Extent, transform.lossyScale) / 2f;
		// How deep the box, shifted, sinks into the other along the shallowest axis; above zero they overlap.
		internal float Depth (Vector3 shift, Collider other) {
			Vector3 d = transform.position + shift - other.transform.position, h = Half + other.Half;
			return System.Math.Min (h.x - System.Math.Abs (d.x), System.Math.Min (h.y - System.Math.Abs (d.y), h.z - System.Math.Abs (d.z)));
		}
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
		internal override Vector3 Extent => size;
	}

	public class CharacterController : Collider {
		public float height = 2f, radius = 0.5f;
		internal override Vector3 Extent => new Vector3 (2 * radius, height, 2 * radius);
		public bool isGrounded { get; private set; }
		// A collider in the way stops the vertical part of the motion, then the horizontal part.
		public void Move (Vector3 motion) {
			Vector3 vertical = new Vector3 (0, motion.y, 0), horizontal = motion - vertical;
			bool blocked = Physics.Blocker (this, vertical) != null;
			isGrounded = blocked && motion.y < 0;
			if (!blocked)
				transform.position += vertical;
			if (Physics.Blocker (this, horizontal) == null)
				transform.position += horizontal;
		}
	}

	public enum RigidbodyConstraints { None = 0, FreezePosition = 14 }

	public enum ForceMode { Impulse = 1 }

	public class Rigidbody : Component {
		public RigidbodyConstraints constraints;
		public bool freezeRotation;
		internal Vector3 velocity;
		// Mass 1: an impulse adds itself to the velocity.
		public void AddForce (Vector3 force, ForceMode mode) => velocity += force;
	}

	public struct RaycastHit {
		public Vector3 point;
		public Transform transform;
	}

	public class Collision {
		public GameObject gameObject;
	}

	public static class Physics {
		public static readonly Vector3 gravity = new Vector3 (0, -9.81f, 0);
		static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)> ();

		static IEnumerable<Collider> Live () => Object.FindObjectsOfType<Collider> ().Where (c => c.enabled);

		// The first collider, not the mover's own nor its children's, that the move would newly overlap or sink deeper into.
		internal static Collider Blocker (Collider mover, Vector3 move) => Live ().FirstOrDefault (c => !c.transform.IsUnder (mover.transform)
			&& mover.Depth (move, c) > 0 && mover.Depth (move, c) > mover.Depth (Vector3.zero, c));

		// The nearest collider that the ray enters within maxDistance; one that holds the origin is passed over.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = default;
			direction = direction / direction.magnitude;
			float nearest = maxDistance;
			foreach (Collider c in Live ()) {
				Vector3 o = origin - c.transform.position, h = c.Half;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				for (int i = 0; i < 3; i++) {
					if (direction [i] == 0f) {
						if (System.Math.Abs (o [i]) > h [i])
							exit = float.NegativeInfinity;
						continue;
					}
					float a = (-h [i] - o [i]) / direction [i], b = (h [i] - o [i]) / direction [i];
					enter = System.Math.Max (enter, System.Math.Min (a, b));
					exit = System.Math.Min (exit, System.Math.Max (a, b));
				}
				if (enter >= 0 && enter <= exit && enter <= nearest) {
					nearest = enter;
					hitInfo = new RaycastHit { point = origin + direction * enter, transform = c.transform };
				}
			}
			return hitInfo.transform != null;
		}

		public static Collider[] OverlapSphere (Vector3 position, float radius) => Live ().Where (c => {
			Vector3 d = position - c.transform.position, h = c.Half;
			float sum = 0;
			for (int i = 0; i < 3; i++) {
				float gap = System.Math.Max (0, System.Math.Abs (d [i]) - h [i]);
				sum += gap * gap;
			}
			return sum <= radius * radius;
		}).ToArray ();

		// Before Update: each free rigidbody with a collider falls and flies until something stops it.
		internal static void Step () {
			HashSet<(GameObject, GameObject)> now = new HashSet<(GameObject, GameObject)> ();
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody> ()) {
				Collider own = body.GetComponents<Collider> ().FirstOrDefault (c => c.enabled);
				if (own == null || body.constraints == RigidbodyConstraints.FreezePosition)
					continue;
				body.velocity += gravity * Time.deltaTime;
				Vector3 move = body.velocity * Time.deltaTime;
				Collider blocker = Blocker (own, move);
				if (blocker == null) {
					body.transform.position += move;
					continue;
				}
				body.velocity = Vector3.zero;
				now.Add ((body.gameObject, blocker.gameObject));
				if (!touching.Contains ((body.gameObject, blocker.gameObject))) {
					Touch (body.gameObject, blocker.gameObject);
					Touch (blocker.gameObject, body.gameObject);
				}
			}
			touching = now;
		}
		static void Touch (GameObject to, GameObject other) {
			foreach (MonoBehaviour b in to.GetComponents<MonoBehaviour> ())
				Engine.Call (b, "OnCollisionEnter", new Collision { gameObject = other });
		}
	}
}
