using UnityEngine;
using System.Collections;

public class GameStates : MonoBehaviour {
	public int currenetgamestate;
	public enum FinishType {
		Death,
		Time
	};

	private static GameStates _instance;
	private static GameStates Instance { 
		get {
			if(_instance == null) {
				// Adding the component runs Awake at once, which sets _instance before it is
				// returned.
				new GameObject("GameStates", typeof(GameStates));
			}
			return _instance;
		}
	}

	void Awake () {
		if(_instance != null) {
			// A GameStates already exists! Destroy this one.
			Destroy(this.gameObject);
			return;
		}
		_instance = this;
		// The time scale outlives a reload: a scene that has just loaded is not paused.
		Time.timeScale = 1f;
		MessagePasser.subscribe("pause", OnPause);
	}

	// Paused game time stops.
	void OnPause(string message, Hashtable args) {
		Time.timeScale = (bool)args["paused"] ? 0f : 1f;
	}

	public static void StartGame() {
		MessagePasser.send("game-start", null);
		BehaviourDisabler.Broadcast("game-start", true);
	}

	public static void FinishGame(FinishType finish) {
		// Time finishes also send player-death; time-up follows only for Time.
		MessagePasser.send("player-death", null);
		BehaviourDisabler.Broadcast("player-death", false);
		if(finish == FinishType.Time) {
			MessagePasser.send("time-up", null);
		}
		BehaviourDisabler.Broadcast("pause", false);
	}

	public static void GoToMenu() {
		Application.LoadLevel("game");
	}

	public static void RestartGame() {
		// Set before the reload so the new scene skips the menu.
		StartMenu.skipMenu = true;
		Application.LoadLevel("game");
	}
}
