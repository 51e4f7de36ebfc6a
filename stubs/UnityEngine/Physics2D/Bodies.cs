// Stand-in for Unity's 2D physics components: Rigidbody2D, Collider2D, BoxCollider2D, CircleCollider2D, and the
// collision data (Collision2D, ContactPoint2D, RaycastHit2D) and LayerMask.
namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		Vector2 currentVelocity;
		public float gravityScale = 1f;
		public float angularVelocity;
		internal bool sleeping;

		// Setting the velocity wakes a sleeping body.
		public Vector2 velocity
		{
			get { return currentVelocity; }
			set { currentVelocity = value; sleeping = false; }
		}

		public void Sleep()
		{
			currentVelocity = Vector2.zero;
			angularVelocity = 0f;
			sleeping = true;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		// The body that moves this collider: the nearest Rigidbody2D on its object or a parent.
		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody2D body = t.GetComponent<Rigidbody2D>();
					if (body != null) return body;
				}
				return null;
			}
		}

		// Local size before scale; a circle is the box around it.
		internal virtual Vector2 LocalSize { get { return Vector2.zero; } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);

		internal override Vector2 LocalSize { get { return size; } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override Vector2 LocalSize { get { return new Vector2(2f * radius, 2f * radius); } }
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public Collider2D collider;
		internal ContactPoint2D[] points;

		// A new array on each read, as in Unity.
		public ContactPoint2D[] contacts { get { return (ContactPoint2D[])points.Clone(); } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public struct LayerMask
	{
		public static int NameToLayer(string layerName)
		{
			int layer;
			return Engine.Layers.TryGetValue(layerName, out layer) ? layer : -1;
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string name in layerNames)
			{
				int layer = NameToLayer(name);
				if (layer >= 0) mask |= 1 << layer;
			}
			return mask;
		}
	}
}
