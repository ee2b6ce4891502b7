/*
 * Writes the pointer's vertical screen position into this object's TextMesh every frame in
 * LateUpdate.
 */
using UnityEngine;

public class getTouchY : MonoBehaviour {

	TextMesh text;
	
	// Use this for initialization
	void Start () {
		text = GetComponent<TextMesh>();
	}
	
	void LateUpdate () {
		text.text = Input.mousePosition.y.ToString();
	}
}
