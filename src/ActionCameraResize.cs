/*
 * Sets the orthographic camera size once at startup from the screen's height-to-width ratio, then
 * removes itself.
 */
using UnityEngine;

public class ActionCameraResize : MonoBehaviour
{
	private float SIZE16_9 = 5.0f;
	private float SIZE4_3 = 6.7f;

	private void Start()
	{
		var camera = GetComponent<Camera>();
		var width = (float)Screen.width;
		var height = (float)Screen.height;
		// Line through (9/16, 5) and (3/4, 6.7): slope about 9.07, offset about -0.1.
		float x = (SIZE16_9 - SIZE4_3) / (9f / 16f - 3f / 4f);
		float offSetY = SIZE16_9 - (9f / 16f) * x;
		camera.orthographicSize = x * (height / width) + offSetY;
		Destroy(this);
	}
}
