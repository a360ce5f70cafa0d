// Stand-in for UnityEngine's physics: Ray, RaycastHit, Physics, Collider, BoxCollider, Rigidbody and Collision.
// Nothing is simulated: colliders hold their data, a Rigidbody moves its object by its velocity.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		Vector3 rayOrigin;
		Vector3 rayDirection;

		public Ray(Vector3 origin, Vector3 direction)
		{
			rayOrigin = origin;
			rayDirection = direction.normalized;
		}

		public Vector3 origin { get { return rayOrigin; } set { rayOrigin = value; } }
		public Vector3 direction { get { return rayDirection; } set { rayDirection = value.normalized; } }
	}

	public struct RaycastHit
	{
		public Collider collider;

		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		/// <summary>Nothing is simulated, so a ray hits nothing.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		/// <summary>The enabled colliders of active objects whose position lies within radius of the position (their
		/// shape is not taken into account).</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> found = new List<Collider>();
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
			{
				Collider c = (Collider)o;
				if (c.enabled && Vector3.Distance(c.transform.position, position) <= radius) found.Add(c);
			}
			return found.ToArray();
		}

		/// <summary>Collisions are not simulated, so there is nothing to ignore.</summary>
		public static void IgnoreCollision(Collider collider1, Collider collider2)
		{
		}

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity = Vector3.zero;
		public Vector3 angularVelocity = Vector3.zero;
		public float angularDrag = 0.05f;
		public bool useGravity = true;

		/// <summary>A unit body: the torque over one fixed step changes the angular velocity.</summary>
		public void AddTorque(Vector3 torque)
		{
			angularVelocity += torque * Time.fixedDeltaTime;
		}

		void FixedUpdate()
		{
			transform.position += velocity * Time.fixedDeltaTime;
		}
	}

	/// <summary>What OnCollisionEnter/Exit receive: the other object's collider. Whoever delivers the message sets it.</summary>
	public class Collision
	{
		public Collision()
		{
		}

		public Collision(Collider other)
		{
			collider = other;
		}

		public Collider collider { get; set; }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}
}
