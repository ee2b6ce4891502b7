using UnityEngine;

public class AmmoTracker : MonoBehaviour {
	// How many nails the player starts a round with
	public int startingAmmo = 11;
	// How many nails the player currently has
	public int currentAmmo;
	// How many nails the player can hold: a round's 11 with room for CheatMode's 100
	public int maxAmmo = 111;

	private static AmmoTracker _instance;
	private static AmmoTracker Instance {
		get {
			if(_instance == null) {
				new GameObject("AmmoTracker", typeof(AmmoTracker));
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

		currentAmmo = startingAmmo;
	}

	public static int AmmoCount {
		get {
			return Instance.currentAmmo;
		}
		set {
			Instance.currentAmmo = value;
		}
	}

	public static bool AddAmmo(int amount) {
		// Returns false when already full, so the pickup stays; otherwise the sum is clamped to the maximum.
		if(Instance.currentAmmo >= Instance.maxAmmo) {
			return false;
		}
		Instance.currentAmmo = Mathf.Min(Instance.maxAmmo, Instance.currentAmmo + amount);
		return true;
	}
}
