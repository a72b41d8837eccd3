// Stand-in for the Unity engine: physics without simulation. Raycasts and overlaps find nothing; the
// CharacterController moves its transform and stands on a flat floor at y = 0, where the level has floor (floorAt, which
// the start sets; unset, the floor is endless); Rigidbody keeps plain values.
namespace UnityEngine
{
	public static class Physics
	{
		public static Vector3 gravity { get { return new Vector3(0f, -9.81f, 0f); } }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return new Collider[0];
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public Collider collider { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float height = 2f;
		public static System.Predicate<Vector3> floorAt;

		bool grounded;
		Vector3 lastVelocity;

		public bool isGrounded { get { return grounded; } }
		public Vector3 velocity { get { return lastVelocity; } }

		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 from = transform.position;
			Vector3 to = from + motion;
			CollisionFlags flags = CollisionFlags.None;
			bool touched = false;
			if (to.y < 0f && (from.y >= 0f || grounded) && (floorAt == null || floorAt(to)))
			{
				to.y = 0f;
				flags = CollisionFlags.Below;
				touched = true;
			}
			grounded = touched;
			transform.position = to;
			lastVelocity = Time.deltaTime > 0f ? (to - from) / Time.deltaTime : Vector3.zero;
			return flags;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;

		public void AddForce(Vector3 force) { }
		public void AddTorque(Vector3 torque) { }
		public void Sleep() { }
		public void WakeUp() { }
	}
}
