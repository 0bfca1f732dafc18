// Stand-in for Unity's physics: sphere colliders only, bodies moved by their velocity and pushed
// out of solid colliders, trigger enter messages and sphere casts. No world gravity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Unity's ForceMode also has Impulse, which is missing here.
	/// </summary>
	public enum ForceMode { Force, Acceleration, VelocityChange }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;
		public float mass = 1;

		/// <summary>Changes the velocity at once, as one fixed step of the force would.</summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) {
			if (isKinematic) return;
			if (mode == ForceMode.Force) velocity += force * (Time.fixedDeltaTime / mass);
			else if (mode == ForceMode.Acceleration) velocity += force * Time.fixedDeltaTime;
			else velocity += force;
		}
	}

	public class Collider : Component {
		public bool isTrigger;
		public bool enabled = true;

		public Rigidbody attachedRigidbody {
			get {
				for (var t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() is Rigidbody body) return body;
				return null;
			}
		}
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
		internal float WorldRadius { get { var s = transform.lossyScale; return radius * System.Math.Max(System.Math.Max(s.x, s.y), s.z); } }
	}

	public static class Physics {
		public const int DefaultRaycastLayers = ~(1 << 2);
		internal static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();

		static List<SphereCollider> Colliders() => Host.objects.Where(o => o.activeInHierarchy)
			.SelectMany(o => o.components.OfType<SphereCollider>()).Where(c => c.enabled).ToList();

		public static bool SphereCast(Ray ray, float radius, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => SphereCast(ray, radius, out _, maxDistance, layerMask);

		/// <summary>The nearest solid collider on the mask that the moving sphere touches; colliders it starts inside are skipped.</summary>
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
			hit = new RaycastHit { distance = float.PositiveInfinity };
			if (ray.direction == Vector3.zero) return false;
			foreach (var collider in Colliders()) {
				if (collider.isTrigger || (layerMask & (1 << collider.gameObject.layer)) == 0) continue;
				Vector3 toCenter = collider.transform.position - ray.origin;
				float reach = collider.WorldRadius + radius;
				if (toCenter.magnitude < reach) continue;
				float along = Vector3.Dot(toCenter, ray.direction);
				float side = toCenter.magnitude * toCenter.magnitude - along * along;
				if (along < 0 || side > reach * reach) continue;
				float distance = along - Mathf.Pow(reach * reach - side, 0.5f);
				if (distance <= maxDistance && distance < hit.distance) {
					var body = collider.attachedRigidbody;
					hit = new RaycastHit { distance = distance, collider = collider, transform = body ? body.transform : collider.transform };
				}
			}
			return hit.collider != null;
		}

		/// <summary>One fixed step: bodies move, leave solid colliders without the velocity into them, and triggers report new overlaps.</summary>
		internal static void Step(float dt) {
			var colliders = Colliders();
			foreach (var collider in colliders) {
				// Only a body with a sphere collider on its own object moves; Unity also moves
				// bodies without colliders and counts colliders on child objects.
				var body = collider.GetComponent<Rigidbody>();
				if (collider.isTrigger || body == null || body.isKinematic) continue;
				body.transform.position += body.velocity * dt;
				foreach (var other in colliders) {
					if (other.isTrigger || other.transform.IsChildOf(body.transform)) continue;
					Vector3 away = body.transform.position - other.transform.position;
					float depth = collider.WorldRadius + other.WorldRadius - away.magnitude;
					if (depth <= 0) continue;
					Vector3 normal = away.normalized;
					body.transform.position += normal * depth;
					float into = Vector3.Dot(body.velocity, normal);
					if (into < 0) body.velocity -= normal * into;
				}
			}
			var now = new HashSet<(Collider, Collider)>();
			foreach (var trigger in colliders.Where(c => c.isTrigger)) {
				foreach (var other in colliders) {
					if (other.isTrigger || other.transform.IsChildOf(trigger.transform) || (!trigger.attachedRigidbody && !other.attachedRigidbody)) continue;
					if (Vector3.Distance(trigger.transform.position, other.transform.position) < trigger.WorldRadius + other.WorldRadius) now.Add((trigger, other));
				}
			}
			// Only enter messages are sent here. Unity also sends OnTriggerStay and OnTriggerExit,
			// and OnCollisionEnter for solid contacts.
			foreach (var (trigger, other) in now.Where(p => !overlaps.Contains(p)).ToList()) {
				Send(trigger, other);
				Send(other, trigger);
			}
			overlaps = now;
		}

		static void Send(Collider receiver, Collider collider) {
			if (receiver.gameObject.activeInHierarchy)
				foreach (var behaviour in receiver.gameObject.components.OfType<MonoBehaviour>().Where(b => b.enabled).ToArray())
					Host.Send(behaviour, "OnTriggerEnter", collider);
		}
	}
}
