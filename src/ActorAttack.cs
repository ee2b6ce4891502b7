using UnityEngine;

/// <summary>
/// Base of an enemy's attack, started when it enters an AttackTrigger.
/// </summary>
public abstract class ActorAttack : MonoBehaviour
{
    public abstract void OnAttack(Vector3 location, ActorAttackTarget target, AttackTrigger trigger);
    public abstract void _onTargetDeath();
}
