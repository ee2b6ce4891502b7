using UnityEngine;
using System.Collections;

/// <summary>
/// The attack zone before a target: an enemy with an attack that enters it attacks the target.
/// </summary>
public class AttackTrigger : MonoBehaviour
{
    public ActorAttackTarget target;
    public bool isPlayer;

    void OnTriggerEnter(Collider other)
    {
        ActorAttack attack = other.GetComponent<ActorAttack>();
        if (attack != null)
        {
            attack.OnAttack(transform.position, target, this);
        }
    }

    /// <summary>
    /// Where an attack lands: on the player's trigger it costs one health and shows the hit.
    /// </summary>
    public void AttackRelease(ActorAttack attacker)
    {
        if (!isPlayer)
        {
            return;
        }
        MessagePasser.send("player-damage", null);

        Hashtable args = new Hashtable();
        // HitIndicator compares the attack's class name with its attackerType.
        args["attacker"] = attacker.GetType().Name;
        args["location"] = attacker.transform.position;
        args["direction"] = (transform.position - attacker.transform.position).normalized;
        MessagePasser.send("player-damage-reaction", args);
    }
}
