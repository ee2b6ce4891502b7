using UnityEngine;
using System.Collections;

/// <summary>
/// Scene-scoped score: one point for each "score" message, which is sent once per kill.
/// </summary>
public class ScoreTracker : MonoBehaviour {
	private int score;

	private static ScoreTracker _instance;
	private static ScoreTracker Instance {
		get {
			if(_instance == null) {
				new GameObject("ScoreTracker", typeof(ScoreTracker));
			}
			return _instance;
		}
	}

	void Awake() {
		if(_instance != null) {
			Destroy(this);
			return;
		}
		_instance = this;

		MessagePasser.subscribe("score", OnScore);
	}

	public static int Score {
		get {
			return Instance.score;
		}
	}

	private void OnScore(string messageType, Hashtable args) {
		score++;
	}
}
