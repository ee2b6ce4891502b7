/*
 * Crossfades two looping audio sources on this object based on whether an attack button is held,
 * and starts or stops both on game messages. Start sorts the sources by clip name, keeps their
 * base volumes and subscribes the handlers. Update then eases a 0 to 1 slider that splits volume
 * between them.
 */
using UnityEngine;
using System.Collections;

public class AttackAudio : MonoBehaviour {
	public AudioClip attackHit;

	private AudioSource idleSource;
	private AudioSource activeSource;
	private AudioSource attackSource;
	private AudioSource hitSource;
	private AttackDingus dingus;
	private float idleBaseVolume;
	private float activeBaseVolume;
	private float volumeSlider;

	// Use this for initialization
	void Start () {
		dingus = GetComponent<AttackDingus>();
		foreach(AudioSource audioSource in GetComponents<AudioSource>()) {
			// A clip named with "Idle" becomes the idle source; any other becomes the active one,
			// and the last such source wins.
			if(audioSource.clip.name.Contains("Idle")) {
				idleSource = audioSource;
				idleBaseVolume = audioSource.volume;
			} else {
				activeSource = audioSource;
				activeBaseVolume = audioSource.volume;
			}
		}

		MessagePasser.subscribe("game-start", OnGameStart);
		MessagePasser.subscribe("player-death", OnPlayerDeath);
		MessagePasser.subscribe("attack-stalled", OnAttackStall);
		MessagePasser.subscribe("attack-stalled-ended", OnStallEnded);
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetButton("Fire1") || Input.GetButton("Button A")) {
			// Holding moves the slider halfway to 1 each frame (0, 0.5, 0.75); releasing removes
			// only a tenth per frame, so it fades out more slowly.
			volumeSlider = Mathf.Lerp(volumeSlider, 1f, 0.5f);
		} else {
			volumeSlider = Mathf.Lerp(volumeSlider, 0f, 0.1f);
		}
		// At slider 0.75, idle plays at a quarter of its base volume and active at three quarters.
		idleSource.volume = (1f - volumeSlider) * idleBaseVolume;
		activeSource.volume = volumeSlider * activeBaseVolume;
	}

	private void OnGameStart(string message, Hashtable args) {
		idleSource.Play();
		activeSource.Play();
	}

	private void OnPlayerDeath(string message, Hashtable args) {
		idleSource.Stop();
		activeSource.Stop();
	}

	/// <summary>
	/// A stall silences both loops; OnStallEnded restarts them.
	/// </summary>
	private void OnAttackStall(string message, Hashtable args) {
		idleSource.Stop();
		activeSource.Stop();
	}

	private void OnStallEnded(string message, Hashtable args) {
		idleSource.Play();
		activeSource.Play();
	}

	public void Attack() {
	}

	public void Hit() {
		AudioStore.Play("chainsaw-hit");
	}
}
