// Stand-in for Unity's UnityEngine.EventSystems: the UI base behaviour and the pointer event data.
namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
	}

	public struct RaycastResult
	{
		public GameObject gameObject;
	}

	public class PointerEventData
	{
		public Vector2 position;
		public RaycastResult pointerPressRaycast;
	}
}
