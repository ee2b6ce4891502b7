/*
 * On a fixed-time interval, checks a sphere at each local trigger offset for Enemy-layer
 * colliders. For each one that has ZombieLaunchMovement, it clears the candidate list, sends
 * "launch-triggered" with that enemy's position, and collects the targets that reply through
 * "launch-target-available". It reads the list right after sending, so only replies added by then
 * count. One candidate is picked at random, the enemy is launched at it, and a
 * "tutorial-zombie-launch" message carries the enemy's transform.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZombieLaunchTrigger : MonoBehaviour
{
	public Vector3[] triggers;
	public float timeBetweenChecks = 0.5f;
	public float triggerRadius = 0.5f;

	private int checkLayer;
	private Transform trans;
	private float checkTimer;
	private List<ZombieLaunchTarget> availableTargets;
	
	private void Awake()
	{
		trans = transform;
		availableTargets = new List<ZombieLaunchTarget>();
		MessagePasser.subscribe("launch-target-available", OnTargetAvailable);
		// NameToLayer returns a layer index, which is shifted into a bitmask for the overlap
		// query.
		checkLayer = 1 << LayerMask.NameToLayer("Enemy");
	}
	
	private void FixedUpdate()
	{
		if (triggers == null)
		{
			return;
		}
		// checkTimer starts at 0, so the first check happens on the first fixed step.
		checkTimer -= Time.fixedDeltaTime;
		if (checkTimer <= 0)
		{
			// Adding the interval instead of resetting keeps the cadence. For example, -0.02 + 0.5
			// gives 0.48 until the next check.
			checkTimer += timeBetweenChecks;
			foreach (Vector3 trigger in triggers)
			{
				Vector3 position = trans.TransformPoint(trigger);
				Collider[] cols = Physics.OverlapSphere(position, triggerRadius, checkLayer);
				foreach (Collider col in cols)
				{
					ZombieLaunchMovement movement = col.GetComponent<ZombieLaunchMovement>();
					if (movement != null)
					{
						// The list is cleared for each enemy, so every launch chooses only from
						// replies to its own message.
						availableTargets.Clear();
						Hashtable args = new Hashtable();
						args["origin"] = movement.transform.position;
						MessagePasser.send("launch-triggered", args);
						if (availableTargets.Count > 0)
						{
							// The integer Random.Range excludes its maximum, so any index from 0
							// to Count - 1 can be picked.
							ZombieLaunchTarget target = availableTargets[Random.Range(0, availableTargets.Count)];
							movement.Launch(target);
							
							Hashtable tutorialArgs = new Hashtable();
							tutorialArgs["target"] = col.transform;
							MessagePasser.send("tutorial-zombie-launch", tutorialArgs);
						}
					}
				}
			}
		}
	}
	
	private void OnTargetAvailable(string messageType, Hashtable args)
	{
		if (args == null || !args.ContainsKey("target"))
		{
			return;
		}
		ZombieLaunchTarget target = args["target"] as ZombieLaunchTarget;
		availableTargets.Add(target);
	}

	private void OnDrawGizmos()
	{
		if (triggers != null)
		{
			Gizmos.color = Color.cyan;
			foreach (Vector3 trigger in triggers)
			{
				Gizmos.DrawWireSphere(transform.TransformPoint(trigger), triggerRadius);
			}
		}
	}

	private void OnDeath()
	{
		// Disabling the component stops the FixedUpdate checks, but the message subscription stays
		// registered.
		Debug.Log("On trigger death");
		enabled = false;
	}
}
