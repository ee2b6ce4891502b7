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
        Hashtable args = new Hashtable();
        // HitIndicator compares the attack's class name with its attackerType.
        args["attacker"] = attacker.GetType().Name;
        args["location"] = attacker.transform.position;
        // HitIndicator mirrors its sprite by this x: the side the attack travels towards (straight on is right).
        args["direction"] = Vector3.right * Mathf.Sign(transform.position.x - attacker.transform.position.x);
        // Before the damage, whose killing hit turns the view away from where the indicator is placed.
        MessagePasser.send("player-damage-reaction", args);
        MessagePasser.send("player-damage", null);
    }
}
