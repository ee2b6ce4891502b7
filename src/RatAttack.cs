using UnityEngine;
using System.Collections;

/// <summary>
/// Moves a rat swarm into an attack pose near its target and sends it back down when the target
/// dies or the swarm dies.
/// </summary>
public class RatAttack : ActorAttack
{
    public float attackDistance = 1;
    public float attackHeight = 1;
    public float attackVariance = 1;
    public float attackMoveTime = 1;

    Transform trans;
    Vector3 basePos;
    bool dead, attacking;
    GameObject sprite;
    Transform spriteTrans;

    void Awake()
    {
        trans = transform;
    }

    public override void OnAttack(Vector3 location, ActorAttackTarget target, AttackTrigger trigger)
    {
        //send the attack message
        target.OnAttack(this);


        //it would be better to disable components than to disable GameObjects
        ActorMovement move = GetComponent<ActorMovement>();
        if (move != null)
        {
            //stop the rat movement
            move.Stop();
            //turn off movement
            move.enabled = false;
        }

        //look for the RatSwarm
        RatSwarm swarm = GetComponent<RatSwarm>();
        if (swarm != null)
        {
            //switch each sprite attached to the swarm to its attack movement
            swarm.SwitchToAttack();
        }


        //the rat is attacking us now
        attacking = true;

        //reset our orientation and start attack movement
        trans.rotation = Quaternion.identity;
        // The rest position is the attack point pushed forward by attackDistance. Later moves go
        // relative to it.
        basePos = location + Vector3.forward * attackDistance;
        // Has to come after basePos is set, because the tween target is worked out from it.
        AttackMove(trigger.isPlayer);

        //when the attack is complete, call the attack release method
        trigger.AttackRelease( this );
    }

    public override void _onTargetDeath()
    {
        //once the player is dead, stop attacking and return to flight
        attacking = false;

        ActorMovement move = GetComponent<ActorMovement>();
        if (move != null)
        {
            move.Resume();
        }
        MoveToGround();
    }

    /// <summary>
    /// Eases back to basePos and resets the rotation, all over attackMoveTime.
    /// </summary>
    void MoveToGround()
    {
        //move back to our original position
        Hashtable htable = new Hashtable();
        htable["position"] = basePos;
        htable["time"] = attackMoveTime;
        htable["easetype"] = iTween.EaseType.easeInQuad;
        iTween.MoveTo(gameObject, htable);
        iTween.RotateTo(gameObject, Vector3.zero, attackMoveTime);
    }

    void AttackMove(bool isPlayer)
    {
        if (isPlayer)
        {
            MessagePasser.send("tutorial-rat-attack", null);
        }

        Hashtable htable = new Hashtable();
        // A 2D random offset, so only x and y are jittered, by up to attackVariance.
        Vector3 randOffset = Random.insideUnitCircle * attackVariance;
        htable["position"] = basePos + Vector3.up * attackHeight + randOffset;
        htable["time"] = attackMoveTime;
        htable["easetype"] = iTween.EaseType.easeInOutQuad;

        iTween.MoveTo(gameObject, htable);
        iTween.RotateTo(gameObject, Vector3.right * 90, attackMoveTime);
    }

    void OnDeath()
    {
        // Stops the running tween first so that the move down does not fight an attack tween still
        // in progress.
        dead = true;
        //stop the tween
        iTween.Stop(gameObject);

        MoveToGround();
    }
}
