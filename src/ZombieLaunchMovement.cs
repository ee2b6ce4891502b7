/*
 * Launches an actor in an arc toward a ZombieLaunchTarget. Launch stops the actor's movement and
 * turns it toward the destination. It then runs two iTween legs, each taking half of launchTime:
 * up to a midpoint raised to launchHeight, then down to the destination. iTween calls DownwardsArc
 * and LaunchComplete by name; LaunchComplete resumes movement and spawns landing particles.
 */
using UnityEngine;
using System.Collections;

public class ZombieLaunchMovement : MonoBehaviour
{
	public float launchHeight = 3f;
	public float launchTime = 2f;
	public GameObject particlesPrefab;

	private Transform trans;
	private Vector3 destination;
	private ActorMovement moveScript;

	public void Launch(ZombieLaunchTarget target)
	{
		trans = transform;
		destination = target.GetLaunchDestination(trans.position);
		moveScript = GetComponent<ActorMovement>();
		if (moveScript != null)
		{
			moveScript.Stop();
			// This is an exact type match, so subclasses of ZombieMovement skip the path and
			// target reset.
			if (moveScript.GetType() == typeof(ZombieMovement))
			{
				ZombieMovement zMoveScript = moveScript as ZombieMovement;
				zMoveScript.path = null;
				zMoveScript.target = target.GetLocation();
			}
		}
		Vector3 lookDir = destination - trans.position;
		// Flattening y limits the rotation to a turn around the vertical axis.
		lookDir.y = 0;
		trans.rotation = Quaternion.LookRotation(lookDir);
		UpwardsArc();
	}
	
	private void UpwardsArc()
	{
		Vector3 peak = (trans.position + destination) * 0.5f;
		// launchHeight sets an absolute world y, not a height above the start. For example, from
		// (0,0,0) to (10,0,4) with the defaults, the peak is (5,3,2) and each leg takes 1 s.
		peak.y = launchHeight;
		Hashtable args = new Hashtable();
		args["position"] = peak;
		args["time"] = launchTime * 0.5f;
		args["easetype"] = iTween.EaseType.easeOutQuad;
		args["oncomplete"] = "DownwardsArc";
		
		iTween.MoveTo(gameObject, args);
	}
	
	private void DownwardsArc()
	{
		Hashtable args = new Hashtable();
		args["position"] = destination;
		args["time"] = launchTime * 0.5f;
		args["easetype"] = iTween.EaseType.easeInQuad;
		args["oncomplete"] = "LaunchComplete";
		
		iTween.MoveTo(gameObject, args);
	}
	
	private void LaunchComplete()
	{
		if (moveScript != null)
		{
			moveScript.Resume();
		}
		GameObject particles = CFX_SpawnSystem.GetNextObject(particlesPrefab, true);
		particles.transform.position = trans.position;
	}
}
