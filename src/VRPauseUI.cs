using UnityEngine;

/// <summary>
/// On OnClick, logs the click and calls Unpause on the assigned ovrbackbutton.
/// </summary>
public class VRPauseUI : MonoBehaviour
{
public ovrbackbutton backbutton;

	// Use this for initialization
	void Start ()
	{

	}
	
	void OnClick ()
	{
	
		Debug.Log ("paused clicked");
		backbutton.Unpause ();
	
	}
}
