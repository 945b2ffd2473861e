// Stand-in for the Unity engine, not the engine itself: plain physics. No gravity, no drag, no
// bounce, mass 1; a collider is the box of its transform's position and localScale in x and y.
using System.Collections.Generic;

namespace UnityEngine
{
	public class PhysicMaterial : Object
	{
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial material;

		internal bool Holds (float x, float y)
		{
			return Mathf.Abs(x - transform.position.x) <= transform.localScale.x / 2 && Mathf.Abs(y - transform.position.y) <= transform.localScale.y / 2;
		}

		internal bool Overlaps (Collider o)
		{
			return Mathf.Abs(transform.position.x - o.transform.position.x) < (transform.localScale.x + o.transform.localScale.x) / 2
				&& Mathf.Abs(transform.position.y - o.transform.position.y) < (transform.localScale.y + o.transform.localScale.y) / 2;
		}
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		bool kinematic;

		// A kinematic body does not move and keeps no velocity.
		public bool isKinematic {
			get { return kinematic; }
			set {
				kinematic = value;
				if (value)
					velocity = new Vector3(0, 0, 0);
			}
		}

		public void AddForce (Vector3 force)
		{
			if (!kinematic)
				velocity = velocity + force * Physics.step;
		}

		// Away from the centre (lowered by upwardsModifier), weaker with distance, none past the radius.
		public void AddExplosionForce (float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			Vector2 away = new Vector2(transform.position.x - explosionPosition.x, transform.position.y - (explosionPosition.y - upwardsModifier));
			if (away.magnitude > explosionRadius)
				return;
			AddForce(away.normalized * explosionForce * (1 - away.magnitude / explosionRadius));
		}
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 force;
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		internal const float step = 0.02f;
		// Pairs of colliders that overlapped at the last step, with whether they met as triggers.
		internal static readonly HashSet<(Collider, Collider, bool)> contacts = new HashSet<(Collider, Collider, bool)>();

		// The collider nearest along z, in front of the ray's origin, whose box holds its x and y.
		public static bool Raycast (Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			foreach (Collider c in Colliders())
				if (c.Holds(ray.origin.x, ray.origin.y) && c.transform.position.z >= ray.origin.z
					&& (hit.transform == null || c.transform.position.z < hit.transform.position.z))
					hit.transform = c.transform;
			return hit.transform != null;
		}

		internal static void Step ()
		{
			foreach (Component c in Host.components.ToArray()) {
				Rigidbody body = c as Rigidbody;
				if (body == null || body.isKinematic || !Host.Running(body))
					continue;
				ConstantForce constant = body.gameObject.constantForce;
				if (constant != null && constant.enabled)
					body.AddForce(constant.force);
				body.transform.position = body.transform.position + body.velocity * step;
			}

			// Each body's collider against every other collider.
			List<Collider> colliders = Colliders();
			HashSet<(Collider, Collider, bool)> now = new HashSet<(Collider, Collider, bool)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					if ((a.rigidbody != null || b.rigidbody != null) && a.Overlaps(b))
						now.Add((a, b, a.isTrigger || b.isTrigger));
				}
			foreach ((Collider a, Collider b, bool trigger) in now) {
				bool kept = contacts.Contains((a, b, trigger));
				if (trigger)
					Tell(a, b, kept ? "OnTriggerStay" : "OnTriggerEnter");
				else if (!kept) {
					Host.SendToObject(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
					Host.SendToObject(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
				}
			}
			// A pair ends with a message only while both colliders are still there.
			foreach ((Collider a, Collider b, bool trigger) in contacts)
				if (trigger && !now.Contains((a, b, trigger)) && Active(a) && Active(b))
					Tell(a, b, "OnTriggerExit");
			contacts.Clear();
			contacts.UnionWith(now);
		}

		static void Tell (Collider a, Collider b, string message)
		{
			Host.SendToObject(a.gameObject, message, b);
			Host.SendToObject(b.gameObject, message, a);
		}

		static bool Active (Collider c) { return c.enabled && Host.Running(c); }

		static List<Collider> Colliders ()
		{
			List<Collider> list = new List<Collider>();
			foreach (Component c in Host.components)
				if (c is Collider && Active((Collider)c))
					list.Add((Collider)c);
			return list;
		}
	}
}
