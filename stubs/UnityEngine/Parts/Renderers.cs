// Stand-in for Unity's Renderer and SpriteRenderer: what they would draw with; nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		bool ownMaterial;

		// The renderer's own copy of its material, made on first access.
		public Material material
		{
			get
			{
				if (!ownMaterial)
				{
					sharedMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material();
					ownMaterial = true;
				}
				return sharedMaterial;
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
}
