using UnityEngine;

/// <summary>
/// Base of what takes a player's hit; returns true for a hit that counted.
/// </summary>
public abstract class ActorDamage : MonoBehaviour
{
    public abstract bool processHit(Ray attackRay, float attackRange, Vector3 direction);
}
