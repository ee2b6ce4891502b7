/*
 * Answers "launch-triggered" by sending itself in "launch-target-available" when the origin is far
 * enough away. It supplies a landing point that stops arrivalDistance short of itself, on the
 * origin's side.
 */
using UnityEngine;
using System.Collections;

public class ZombieLaunchTarget : MonoBehaviour
{
	public float arrivalDistance = 3f;
	public float minLaunchDistance = 5f;

	private Transform trans;
	
	private void Awake()
	{
		trans = transform;
		MessagePasser.subscribe("launch-triggered", OnLaunchTrigger);
	}

	public Vector3 GetLaunchDestination(Vector3 origin)
	{
		Vector3 lookDir = origin - trans.position;
		lookDir.y = 0;
		// For example, with the target at (0,0,0), the origin at (6,0,8) and arrivalDistance 3,
		// the result is (1.8,0,2.4).
		return trans.position + lookDir.normalized * arrivalDistance;
	}
	
	public Vector3 GetLocation()
	{
		return trans.position;
	}
	
	private void OnLaunchTrigger(string messageType, Hashtable args)
	{
		if (args == null || !args.ContainsKey("origin"))
		{
			return;
		}
		Vector3 origin = (Vector3)args["origin"];
		// Squared lengths are compared, so no square root is needed. With the default 5, an origin
		// 4 units away gives 16 < 25 and is ignored. This distance includes height, but the
		// landing point ignores it.
		if ((origin - trans.position).sqrMagnitude < minLaunchDistance * minLaunchDistance)
		{
			return;
		}
		args = new Hashtable();
		args["target"] = this;
		MessagePasser.send("launch-target-available", args);
	}
}
