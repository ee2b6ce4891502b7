using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Steers a rigidbody along a list of waypoints and always moves forward at moveSpeed.
/// </summary>
public class RatMovement : ActorMovement
{
    public float moveSpeed = 3;

    //control how quickly the rat orients to it's target
    public float rotationTime = 2;
    public float waypointNearRange = 0.5f;

    Transform trans;
    Rigidbody rig;

    List<Vector3> path;
    int currentPathIndex;
    Vector3? target;

    void Awake()
    {
        trans = transform;
        rig = rigidbody;

        //add message handlers for the player being dead, so tha the rats stop flying at the player
        MessagePasser.subscribe("player-death", onDeath);
        BehaviourDisabler.Register("pause", this);
    }

    void FixedUpdate()
    {
        //if there is a path
        if (path != null)
        {
            //if we are not at the end
            if (currentPathIndex < path.Count)
            {
                //get the directions
                Vector3 pos = rig.position - target.Value;
                // Index 1 or higher is assumed here, which StartPath sets up; index 0 would make
                // the lookup below fail.
                Vector3 dir = path[currentPathIndex] - path[currentPathIndex - 1];

                //if we are near our target
                if (pos.sqrMagnitude < waypointNearRange * waypointNearRange || Vector3.Dot(dir, pos) > 0)
                {
                    //go to the next position
                    currentPathIndex++;

                    //if we have another waypoint
                    if (currentPathIndex < path.Count)
                    {
                        //store it as the next waypoint
                        target = path[currentPathIndex];
                        SendMessage("OnReachedPathNode", SendMessageOptions.DontRequireReceiver);
                    }
                    else
                    {
                        //we are at the end
                        SendMessage("OnReachedPathEnd", SendMessageOptions.DontRequireReceiver);
                        target = null;
                    }
                }
            }
        }
        //if we have a target
        if (target.HasValue)
        {
            //get our current position
            Vector3 pos = rig.position;
            //and the offset of our target from it
            Vector3 dif = target.Value - pos;

            //find the point orientation to orient the sprite to
            Quaternion look = Quaternion.LookRotation(dif, Vector3.up);

            //store our current orientation
            Quaternion curr = rig.rotation;
            //interpolation towards the look point is a function of rotation time and delta time
            rig.rotation = Quaternion.Lerp(curr, look, (1 / rotationTime) * Time.fixedDeltaTime);
        }

        //move forward
        rig.MovePosition(rig.position + trans.forward * moveSpeed * Time.fixedDeltaTime);
    }

    public override void StartPath(List<Vector3> path)
    {
        this.path = path;
        // Starts at 1 because index 0 is taken as the start point of the first segment.
        currentPathIndex = 1;
        //if there are at least 2 elements
        if (path.Count > 1)
        {
            target = path[currentPathIndex];
        }

        // With fewer than 2 points the target is left as it was before.
        if (target.HasValue)
        {
            Vector3 pos = trans.position;
            Vector3 dif = target.Value - pos;
            //get the _initial_ orientation towards our first path target
            trans.localRotation = Quaternion.LookRotation(dif, Vector3.up);
        }
    }

    public override void Stop()
    {
        enabled = false;
    }

    public override void Resume()
    {
        enabled = true;
    }

    /// <summary>
    /// Runs from a message subscription, so it can fire after this object has been destroyed. Hence
    /// the check against Unity's null.
    /// </summary>
    void onDeath(string message, Hashtable args)
    {
        //if we don't exist, do nothing
        if (this == null || gameObject == null)
            return;
        Stop();
    }
}
