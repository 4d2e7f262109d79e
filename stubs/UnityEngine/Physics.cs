// A plain stand-in for the Unity engine: bodies, box-shaped colliders, contacts and rays, with no physics engine.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Impulse, VelocityChange }

	public enum RigidbodyConstraints { None, FreezePosition }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public bool useGravity = true;
		public float drag;
		public bool freezeRotation;
		public RigidbodyConstraints constraints;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			velocity += mode == ForceMode.Force ? force * (Engine.FrameTime / mass) : mode == ForceMode.Impulse ? force / mass : force;
		}

		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) => AddForce(transform.rotation * force, mode);
		public void AddRelativeForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddRelativeForce(new Vector3(x, y, z), mode);
		/// <summary>
		/// The position is ignored in this stub, so no spin results; Unity also adds the torque
		/// from the point's offset to the body's centre of mass.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) => AddForce(force);

		/// <summary>Pushes away from the point, fading to nothing at the radius.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 away = transform.position - explosionPosition;
			if (away.magnitude < explosionRadius)
				AddForce(away.normalized * explosionForce * (1f - away.magnitude / explosionRadius));
		}
	}

	/// <summary>An axis-aligned box around its object's position, scaled by the object's localScale taken positive.</summary>
	public abstract class Collider : Behaviour
	{
		public bool isTrigger;

		/// <summary>The size before scaling.</summary>
		internal abstract Vector3 Size { get; }

		/// <summary>
		/// Rotation is not applied in this stub, so the box stays axis-aligned; Unity's colliders
		/// turn with their object.
		/// </summary>
		internal Vector3 HalfExtents
		{
			get
			{
				Vector3 scale = transform.localScale, size = Size;
				return new Vector3(System.Math.Abs(scale.x) * size.x, System.Math.Abs(scale.y) * size.y, System.Math.Abs(scale.z) * size.z) / 2f;
			}
		}

		/// <summary>The Rigidbody on this object or the nearest one above it.</summary>
		internal Rigidbody Body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() is Rigidbody body)
						return body;
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1f, 1f, 1f);
		internal override Vector3 Size => size;
	}

	/// <summary>
	/// In this stub a sphere collides as a box of side twice its radius, unlike Unity, which uses a
	/// true sphere.
	/// </summary>
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override Vector3 Size => new Vector3(radius, radius, radius) * 2f;
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		internal override Vector3 Size => new Vector3(radius * 2f, System.Math.Max(height, radius * 2f), radius * 2f);
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public static class Physics
	{
		const float Gravity = 9.81f;
		internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders() => Engine.Shown().SelectMany(go => go.components.OfType<Collider>()).Where(c => c.enabled).ToList();

		/// <summary>Moves each body by its velocity, pushes it out of solid colliders that have no body, then tells
		/// the scripts of each contact.</summary>
		internal static void Step()
		{
			float dt = Engine.FrameTime;
			List<Collider> colliders = Colliders();
			Dictionary<Collider, Rigidbody> bodyOf = colliders.ToDictionary(c => c, c => c.Body);
			List<Collider> walls = colliders.Where(c => !c.isTrigger && bodyOf[c] == null).ToList();
			foreach (Rigidbody body in Engine.Shown().SelectMany(go => go.components.OfType<Rigidbody>()))
			{
				if (body.constraints == RigidbodyConstraints.FreezePosition)
				{
					body.velocity = Vector3.zero;
					continue;
				}
				if (body.useGravity)
					body.velocity.y -= Gravity * dt;
				body.velocity = body.velocity / (1f + body.drag * dt);
				body.transform.position += body.velocity * dt;
				foreach (Collider own in colliders.Where(c => !c.isTrigger && bodyOf[c] == body))
					foreach (Collider wall in walls)
						PushOut(body, own, wall);
			}

			var touching = new List<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Rigidbody a = bodyOf[colliders[i]], b = bodyOf[colliders[j]];
					if ((a != null || b != null) && a != b && Overlap(colliders[i], colliders[j]) >= -1e-4f)
						touching.Add((colliders[i], colliders[j]));
				}
			foreach ((Collider a, Collider b) in touching)
			{
				bool enter = !contacts.Contains((a, b));
				if (a.isTrigger || b.isTrigger)
				{
					if (enter)
						Tell(a, b, "OnTriggerEnter", b, a);
					Tell(a, b, "OnTriggerStay", b, a);
				}
				else
				{
					if (enter)
						Tell(a, b, "OnCollisionEnter", new Collision { gameObject = b.gameObject }, new Collision { gameObject = a.gameObject });
					Tell(a, b, "OnCollisionStay", new Collision { gameObject = b.gameObject }, new Collision { gameObject = a.gameObject });
				}
			}
			// Only triggers get an exit message in this stub; Unity also sends OnCollisionExit
			// when two solid colliders part.
			foreach ((Collider a, Collider b) in contacts.Except(touching).ToList())
				if (a.isTrigger || b.isTrigger)
					Tell(a, b, "OnTriggerExit", b, a);
			contacts = new HashSet<(Collider, Collider)>(touching);
		}

		static void Tell(Collider a, Collider b, string message, object toA, object toB)
		{
			Engine.Send(a.gameObject, message, toA);
			Engine.Send(b.gameObject, message, toB);
		}

		/// <summary>How far the two boxes overlap along the axis where they overlap least; negative where apart.</summary>
		static float Overlap(Collider a, Collider b) => Enumerable.Range(0, 3).Min(k => Depth(a, b, k));

		static float Depth(Collider a, Collider b, int axis) => a.HalfExtents[axis] + b.HalfExtents[axis] - System.Math.Abs(a.transform.position[axis] - b.transform.position[axis]);

		static void PushOut(Rigidbody body, Collider own, Collider wall)
		{
			if (Overlap(own, wall) <= 0f)
				return;
			int axis = Enumerable.Range(0, 3).OrderBy(k => Depth(own, wall, k)).First();
			float side = own.transform.position[axis] >= wall.transform.position[axis] ? 1f : -1f;
			Vector3 push = Vector3.zero;
			push[axis] = side * Depth(own, wall, axis);
			body.transform.position += push;
			if (body.velocity[axis] * side < 0f)
				body.velocity[axis] = 0f;
		}

		/// <summary>The nearest enabled collider that the ray enters within the distance; one that holds the ray's
		/// start is left out.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			float nearest = maxDistance;
			foreach (Collider collider in Colliders())
			{
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				Vector3 centre = collider.transform.position, half = collider.HalfExtents;
				for (int k = 0; k < 3; k++)
				{
					float low = centre[k] - half[k] - ray.origin[k], high = centre[k] + half[k] - ray.origin[k];
					if (System.Math.Abs(ray.direction[k]) < 1e-6f)
					{
						if (low > 0f || high < 0f)
							exit = float.NegativeInfinity;
						continue;
					}
					float t1 = low / ray.direction[k], t2 = high / ray.direction[k];
					enter = System.Math.Max(enter, System.Math.Min(t1, t2));
					exit = System.Math.Min(exit, System.Math.Max(t1, t2));
				}
				if (enter >= 0f && enter <= exit && enter <= nearest)
				{
					nearest = enter;
					// Only the collider is set here; Unity's RaycastHit also carries the hit
					// point, normal and distance.
					hitInfo.collider = collider;
				}
			}
			return hitInfo.collider != null;
		}
	}
}
