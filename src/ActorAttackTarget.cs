using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// What an attack is aimed at (the player): keeps its attackers and tells them when it dies.
/// </summary>
public class ActorAttackTarget : MonoBehaviour
{
    List<ActorAttack> attackers;

    void Awake()
    {
        attackers = new List<ActorAttack>();
        MessagePasser.subscribe("player-death", OnDeath);
    }

    public void OnAttack(ActorAttack attacker)
    {
        attackers.Add(attacker);
    }

    void OnDeath(string message, Hashtable args)
    {
        foreach (ActorAttack attacker in attackers)
        {
            // Attackers killed since they attacked are skipped.
            if (attacker != null)
            {
                attacker._onTargetDeath();
            }
        }
    }
}
