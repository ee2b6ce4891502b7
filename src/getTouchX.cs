/*
 * Writes the pointer's horizontal screen position into this object's TextMesh every frame in
 * LateUpdate.
 */
using UnityEngine;

public class getTouchX : MonoBehaviour {

	TextMesh text;

	// Use this for initialization
	void Start () {
		text = GetComponent<TextMesh>();
	}

	void LateUpdate () {
		text.text = Input.mousePosition.x.ToString();
	}
}
