/*
 * On click, plays the cancel sound, sends the same unpause message and broadcast as PauseUI's
 * Unpause, then reloads the "game" level.
 */
using UnityEngine;
using System.Collections;

public class vrrestart : MonoBehaviour
{



	private bool paused;


	// Use this for initialization
	void Start ()
	{
	
	}
	
	void OnClick ()
	{
	
		Debug.Log ("restart clicked");
		
		GUIAudio.PlayCancel();
		Hashtable args = new Hashtable();
		args.Add ("paused", false);
		MessagePasser.send("pause", args);
		BehaviourDisabler.Broadcast("pause", true);
		Application.LoadLevel("game");
	
	}
}
