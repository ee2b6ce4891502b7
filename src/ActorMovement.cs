using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of an enemy's movement.
/// </summary>
public abstract class ActorMovement : MonoBehaviour
{
    public abstract void StartPath(List<Vector3> path);
    public abstract void Stop();
    public abstract void Resume();
}
