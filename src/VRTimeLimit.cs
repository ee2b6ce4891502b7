/*
 * Waits for a "game-start" message, then adds up frame time and, once timeLimit seconds pass,
 * starts the fade-out on this object and removes itself.
 */
using System.Collections;
using UnityEngine;

public class VRTimeLimit : MonoBehaviour {

	float timer = 0;
	OVRScreenFadeIN_OUT fader;

	public int timeLimit = 30;

	void Start (){
		MessagePasser.subscribe ("game-start", OnGameStart);
		fader = GetComponent<OVRScreenFadeIN_OUT> ();
		// Disabled so Update does not count time before the game starts.
		enabled = false;
	}
	
	void OnGameStart (string message, Hashtable args){
		enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;

		if (timer >= timeLimit) {
			fader.StartFadeOut();
			// Removing only this component stops Update, so the fade-out is started once.
			Destroy (this);
		}
	}

	public float currentTime {get {return timer;}}

}
