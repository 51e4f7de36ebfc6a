// Stand-in for the Anima2D package: SpriteMeshInstance (the component) and SpriteMesh (the shared mesh asset).
using UnityEngine;

namespace Anima2D
{
	public class SpriteMesh : Object
	{
		public Sprite sprite;
	}

	public class SpriteMeshInstance : MonoBehaviour
	{
		public SpriteMesh spriteMesh;
		public Color color = Color.white;
		public int sortingOrder;
	}
}
