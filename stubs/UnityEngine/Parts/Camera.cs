// Stand-in for Unity's orthographic Camera: maps viewport and world points from its position, size and the screen.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			float h = orthographicSize, w = h * aspect;
			return new Vector3(c.x + (position.x * 2f - 1f) * w, c.y + (position.y * 2f - 1f) * h, c.z + position.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			float h = orthographicSize, w = h * aspect;
			return new Vector3(((position.x - c.x) / w + 1f) / 2f, ((position.y - c.y) / h + 1f) / 2f, position.z - c.z);
		}
	}
}
