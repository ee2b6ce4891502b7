/*
 * Stores the last instance to wake in a static field. getSize returns the orthographic view's
 * world size; for example, size 5 on a 16:9 screen gives about 17.8 × 10.
 */
using UnityEngine;

public class UICamera : MonoBehaviour
{
	private static UICamera instance;
	
	// Use this for initialization
	void Awake()
	{
		instance = this;
	}
	
	public static Vector2 getSize()
	{
		float height = instance.camera.orthographicSize * 2;
		float width = ((float)Screen.width) / ((float)Screen.height);
		return new Vector2(width * height, height);
	}
}
