// Stand-in for the Unity engine: 2D colliders, bodies and joints as plain data. There are no physics
// steps: a raycast finds the active box collider that contains the point, and the host delivers
// collisions and triggers through Engine.
using System.Linq;

namespace UnityEngine
{
	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal bool Contains(Vector3 p)
		{
			Vector3 c = transform.position, s = transform.localScale;
			return System.Math.Abs(p.x - c.x) <= size.x * s.x / 2 && System.Math.Abs(p.y - c.y) <= size.y * s.y / 2;
		}
	}

	public class Collision2D
	{
		public Collider2D collider;
		public Transform transform { get { return collider.transform; } }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Transform transform { get { return collider.transform; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		// The collider created last wins where several contain the point.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return Raycast(origin, direction, float.PositiveInfinity); }
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
		{
			BoxCollider2D hit = Engine.SceneObjects().Where(g => g.activeInHierarchy)
				.Select(g => g.GetComponent<BoxCollider2D>()).LastOrDefault(c => c != null && c.enabled && c.Contains(origin));
			return new RaycastHit2D { collider = hit };
		}
		public static RaycastHit2D GetRayIntersection(Ray ray) { return Raycast(ray.origin, Vector2.zero); }
	}

	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1f, drag;
		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			velocity += mode == ForceMode2D.Impulse ? force / mass : force * Time.deltaTime / mass;
		}
	}

	public class Joint2D : Behaviour { public Rigidbody2D connectedBody; }
	public class DistanceJoint2D : Joint2D { }
	public class HingeJoint2D : Joint2D { }
}
