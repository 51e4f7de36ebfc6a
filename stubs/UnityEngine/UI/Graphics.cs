// Stand-in for Unity's UI Graphic, Text and Image (UnityEngine.UI): they keep what they show; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}
}
