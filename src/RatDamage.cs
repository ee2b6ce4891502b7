using UnityEngine;

/// <summary>
/// Takes away ratsPerHit sprites for each hit, and starts the death sequence when the swarm runs
/// out.
/// </summary>
public class RatDamage : ActorDamage
{
    RatSwarm swarmScript;
    bool dying; //variable checks if the rat is dying, stops excess communication

    void Awake()
    {
        swarmScript = GetComponent<RatSwarm>();
    }

    public override bool processHit(Ray attackRay, float attackRange, Vector3 direction)
    {
        //if we are already dying, ignore this call
        if (dying)
            return false;
        print("rat hit");
        //otherwise, remove the sprites one by one, so the death looks effective
        for (int i = 0; i < swarmScript.ratsPerHit; i++)
        {
            //assume each just dies _after_
            bool isUnitDead = !swarmScript.RemoveSprite();
            //if this was the last one
            if (isUnitDead)
            {
                //stop the rat movement
                ActorMovement moveScript = GetComponent<ActorMovement>();
                moveScript.Stop();

                //stop colliding with the player
                collider.enabled = false;

                //do our death sequence
                SendMessage("OnDeath");

                //we are now dying
                dying = true;

                //echo message to score
                MessagePasser.send("score", null);

                //stop the rats from removing more sprites
                break;
            }
        }
        return true;
        
    }
}
