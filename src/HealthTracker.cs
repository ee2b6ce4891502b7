using UnityEngine;
using System.Collections;

public class HealthTracker : MonoBehaviour {
	// How many health the player starts with
	// Will be needed if we add an upgrade system
	public int startingHealth = 3; 
	// How many health the player is currently at
	public int currentHealth; 
	// How many health the player can have.
	// Might be a different variable if we want to add a max health upgrade
	public int maxHealth = 3;

	private static HealthTracker _instance;
	public static HealthTracker Instance {
		get {
			if(_instance == null) {
				Debug.Log("Accessing health tracker without one in the scene");
				new GameObject("HealthTracker", typeof(HealthTracker));
			}
			return _instance;
		}
	}

	void Awake() {
		if(_instance != null) {
			// Tracker already exists! Destroy this one.
			Destroy(this);
			return;
		}
		_instance = this;
		
		currentHealth = startingHealth;

		MessagePasser.subscribe("player-damage", OnDamage);
	}

	/// <summary>
	/// Helper method to avoid needing to access your trackers on each access
	/// </summary>
	public static int health {
		get {
			return Instance.currentHealth;
		}
		set {
			Instance.currentHealth = value;
		}
	}

	public static int healthMax {
		get {
			return Instance.maxHealth;
		}
	}

	public static bool AddHealth(int amount) {
		// Returns false when already full, so nothing is added; otherwise the sum is clamped, e.g.
		// max 3, current 2, amount 5 gives 3.
		if(Instance.currentHealth >= Instance.maxHealth) {
			return false;
		}
		Instance.currentHealth = Mathf.Min(Instance.maxHealth, Instance.currentHealth + amount);
		return true;
	}

	private void OnDamage(string messageType, Hashtable args) {
		// Damage after death is ignored so FinishGame runs only once.
		if(currentHealth <= 0) {
			return;
		}
		// Cheat mode leaves health unchanged, so damage cannot trigger death.
		if(!CheatMode.on) {
			currentHealth--;
		}
		if(currentHealth <= 0) {
			GameStates.FinishGame(GameStates.FinishType.Death);
		}
	}	
}
