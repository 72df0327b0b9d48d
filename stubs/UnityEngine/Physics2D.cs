// Stand-in for the Unity engine: 2D physics components as plain values. There is no simulation: the host delivers contacts.
namespace UnityEngine
{
	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2 (0, -9.81f);
	}

	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public Vector2 velocity;

		/// <summary>An impulse changes the velocity at once (unit mass); a force over one fixed step.</summary>
		public void AddForce (Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			velocity = velocity + force * (mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime);
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class CircleCollider2D : Collider2D { }
	public class PolygonCollider2D : Collider2D { }
	public class BoxCollider2D : Collider2D { }

	public class Collider : Behaviour { }

	public struct ContactPoint2D
	{
		public Vector2 point;
	}

	public class Collision2D
	{
		public Collider2D collider;
		public ContactPoint2D[] contacts;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}
}
