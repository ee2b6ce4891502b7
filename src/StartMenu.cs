/*
 * Gates the start of play: a click tweens the object to a 90-degree tilt over one second and
 * starts the game, while a set skipMenu flag snaps to that tilt at Start instead. Starting enables
 * the linked objects, removes the collider and this component, then calls GameStates.StartGame.
 */
using UnityEngine;
using System.Collections;
using System.Diagnostics;

public class StartMenu : MonoBehaviour 
{
	Collider startCollider;
    public static bool skipMenu;
	public GameObject dingus;
	public GameObject stallhandler;
	
	// Use this for initialization
	void Start () 
	{
		stallhandler.SetActive(false);
		startCollider = collider;

		if (skipMenu)
		{
			transform.rotation = Quaternion.Euler(Vector3.right*90);
			startGame();
			// One-shot: later loads show the menu again unless the flag is set anew.
			skipMenu = false;
		}
	}
	
	void startGame()
	{
		stallhandler.SetActive(true);
		dingus.SetActive(true);
		Destroy(startCollider);
		Destroy(this);
		GameStates.StartGame();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	void AndroidQuit()
	{
		Process currentProcess = Process.GetCurrentProcess();
		ProcessThreadCollection currentProcessThreadCollection = currentProcess.Threads ;
		foreach( ProcessThread _process in currentProcessThreadCollection )
		{
			_process.Dispose();
		}	
		currentProcess.Kill();
	}

	public void OnClick()
	{
		GUIAudio.PlayAccept();

		Hashtable ht = new Hashtable();
		ht["time"] = 1.0f;
		ht["rotation"] = Vector3.right*90;
		ht["easetype"] = iTween.EaseType.easeOutBounce;
		iTween.RotateTo(gameObject, ht);
        // Set before game-start, so the cheat's 100 nails come on top.
        AmmoTracker.AmmoCount = 11;
		startGame();

	}
}
