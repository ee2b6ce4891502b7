/*
 * Hides the menu object at start. On "player-death" it shows the menu, sets the camera object's
 * rotation to yaw -90, saves a beaten high score, and writes both scores into TextMeshes.
 */
using UnityEngine;
using System.Collections;

public class gameovermenu : MonoBehaviour {
	
	public GameObject menu;
	public GameObject ovrcamera;
	public GameObject currentscore;
	public GameObject highscore;
	
	
	
	// Use this for initialization
	void Start () {
		menu.SetActive (false);
		MessagePasser.subscribe("player-death", doDeath);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void doDeath(string message, Hashtable messageArgs)
	{
		
		
		menu.SetActive(true);
		ovrcamera.transform.eulerAngles = new Vector3(0,-90,0);
		
		
		// A tie leaves the stored value untouched. The high-score text is written in both cases.
		if (ProgressTracker.highScore < ScoreTracker.Score) 
		{
			
			ProgressTracker.highScore = ScoreTracker.Score;
			
		}
			
		currentscore.GetComponent<TextMesh>().text = ScoreTracker.Score.ToString();
		highscore.GetComponent<TextMesh>().text = ProgressTracker.highScore.ToString();
		
	}
	
}
