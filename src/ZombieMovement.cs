using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Walks a rigidbody along its path, or to its target when one is set, and runs after a RunTrigger.
/// </summary>
public class ZombieMovement : ActorMovement
{
    public float walkSpeed = 1;
    public float runSpeed = 3;
    public float waypointNearRange = 0.5f;

    public List<Vector3> path;
    public Vector3? target;

    Rigidbody rig;
    int currentPathIndex;
    float moveSpeed;

    void Awake()
    {
        rig = rigidbody;
        moveSpeed = walkSpeed;

        //stop walking at the player once the player is dead
        MessagePasser.subscribe("player-death", onDeath);
        BehaviourDisabler.Register("pause", this);
    }

    void FixedUpdate()
    {
        Vector3 pos = rig.position;
        //skip the waypoints already reached
        while (path != null && currentPathIndex < path.Count && (path[currentPathIndex] - pos).sqrMagnitude < waypointNearRange * waypointNearRange)
        {
            currentPathIndex++;
        }
        Vector3? goal = path != null && currentPathIndex < path.Count ? path[currentPathIndex] : target;
        if (!goal.HasValue)
            return;

        //walk on the ground towards the goal, and stop there
        Vector3 dif = goal.Value - pos;
        dif.y = 0;
        if (dif.sqrMagnitude < waypointNearRange * waypointNearRange)
            return;
        rig.rotation = Quaternion.LookRotation(dif, Vector3.up);
        rig.MovePosition(pos + dif.normalized * moveSpeed * Time.fixedDeltaTime);
    }

    public override void StartPath(List<Vector3> path)
    {
        this.path = path;
        currentPathIndex = 0;
    }

    public override void Stop()
    {
        enabled = false;
    }

    public override void Resume()
    {
        enabled = true;
    }

    void OnRunTrigger()
    {
        moveSpeed = runSpeed;
    }

    /// <summary>
    /// Checks against Unity's null, as the subscription outlives a destroyed zombie.
    /// </summary>
    void onDeath(string message, Hashtable args)
    {
        if (this == null)
            return;
        Stop();
    }
}
