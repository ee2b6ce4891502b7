using UnityEngine;
using System.Collections;

/// <summary>
/// Melee attack while "Button A" or "Fire1" is held: each physics step either casts a ray from
/// attackSource or, during the hit cooldown, only shows hit particles.
/// </summary>
public class AttackDingus : MonoBehaviour {
	/*
	 * public data
	 */
	public float attackRange = 5f;
	public float maxSpeed = 1f;
	public float acceleration = 1f;
	public float drag = 0.01f;
	public float braking;
	public float attackStartDistance = 0.005f;
	public float hitCooldownTime = 0.2f;
	public GameObject attackSource;

	/*
	 * private data
	 */
	private Transform trans;
	private Vector3 velocity;
	private Vector3 target;
	[System.NonSerialized]
	public bool attackInProgress;
	private float hitTimer;
	private ParticleSystem missEmitter;
	private ParticleSystem hitEmitter;
	private AttackAudio audio;
	private bool attackActive;

	/*
	 * Class methods
	 */
	private void Awake () {
		//get the transform
		trans = transform;

		//find and set-up the emitters
		int n = trans.GetChildCount();
		// Every child particle system starts with emission off; only children named "Attack-Miss"
		// and "Attack-Hit" are kept as emitters.
		for (int i = 0; i < n; i++) {
			Transform go = trans.GetChild (i);
			ParticleSystem emitter = go.GetComponent<ParticleSystem>();
			if (emitter != null) {
				emitter.enableEmission = false;
				if (go.name == "Attack-Miss") {
					Debug.Log("Found attack miss particles");
					missEmitter = emitter;
				}
				if (go.name == "Attack-Hit") {
					Debug.Log("Found attack hit particles");
					hitEmitter = emitter;
				}
			}
		}
		//get the attack audio
		audio = GetComponent<AttackAudio>();
		BehaviourDisabler.Register("pause", this);
		MessagePasser.subscribe("player-death", onDeath);
	}

	// Disable attack on death
	private void onDeath (string message, Hashtable args) {
		// Turning off the behaviour stops FixedUpdate, so the emitters are switched off here or
		// they would keep emitting.
		enabled = false;
		hitEmitter.enableEmission = false;
		missEmitter.enableEmission = false;
	}


	// Used to reset the state of the attack trail logic
	private void FixedUpdate () {
		//put physics updates here
		bool attacking = Input.GetButton ("Button A");
		attacking = attacking || Input.GetButton ("Fire1");
		if (attacking) {
			Debug.Log("A attacking");
			attackActive = true;
			attackInProgress = true;
			// During the cooldown no ray is cast and the hit particles stay on.
			if (hitTimer>0) {
				attackActive = false;
				missEmitter.enableEmission = false;
				hitEmitter.enableEmission = true;
			}
			else {
				missEmitter.enableEmission = true;
				hitEmitter.enableEmission = false;
			}
			if (attackActive) {
				//perform attack here

				//check for a series of hits suitable for attack		

				Ray attackLine = new Ray(attackSource.transform.position, attackSource.transform.forward);
				
				Debug.DrawRay(attackLine.origin, attackLine.direction * attackRange, Color.red);
				//try to hit something!
				RaycastHit hit;
				// Only colliders on the "Enemy" layer within attackRange are tested.
				bool didHit = Physics.Raycast(attackLine, out hit, attackRange, 1 << LayerMask.NameToLayer("Enemy"));
				if (didHit) {
					ActorDamage damage = hit.collider.GetComponent<ActorDamage>();
					if (damage != null) {
						//found an ActorDamage script that can pass off the hit
						didHit = damage.processHit(attackLine, attackRange, velocity.normalized);
					}
					else {
						//if the attack hits an enemy without a damage script
						Debug.LogWarning("Attack hit enemy with no damage script attached: "+hit.collider.name);
						// An enemy without ActorDamage counts as a miss: no cooldown and no hit
						// sound.
						didHit = false;
						//associated particle effects should be set elsewhere as needed.
					}
				}		
				// With hitCooldownTime 0.2 and a 0.02 s fixed step, about ten steps follow with no
				// ray cast.
				if (didHit) {
					//if it hits use the hit cooldown
					hitTimer = hitCooldownTime;
					audio.Hit ();
				}
			}
			//stop performing attack none "hit" frames
			attackActive = false;
			attackInProgress = false;
		}//end attack active

		// Decrement hit charge
		if (hitTimer>0) {
			// The cooldown runs down even when the button is released; a slightly negative value
			// still reads as ready.
			hitTimer-= Time.fixedDeltaTime;
		}
		
		if (!attackInProgress) {
			return;
		}
	}//end fixed update

	public void doAttack(Vector2 target, bool skip) {
	}//end doAttack
}
