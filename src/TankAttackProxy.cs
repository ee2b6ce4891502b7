using UnityEngine;

//this script checks for "hits" on the attack collider from objects launched by the helicopter. Each projectile has it's own
//component to detect the hit, but we identify the hit canidates here.
public class TankAttackProxy : ActorDamage
{
    /// <summary>
    /// The collider and updates stay off until BeginAttack, so hits only count while an attack is
    /// active.
    /// </summary>
    Transform trans;
    Collider coll;

    Animator anim;

    TankAttack attacker;
    bool attackInProgress;

    public float attackDirection = -1;

    void Awake()
    {
        trans = transform;
        coll = collider;
        //turn off our collider by default
        coll.enabled = false;

        //disable the update if it isn't running
        enabled = false;
    }

    void Update()
    {
        //if we should be prepared to move on or something
        if (!attackInProgress || anim == null)
            return;
    }

    //once the collider has been triggered, we can end the attack prematurely
    public override bool processHit(Ray attackRay, float attackRange, Vector3 direction)
    {
        print("Proxy hit");
        //stop the update
        if (!attackInProgress)
            return false;

        //otherwise, close it
        FinishAttack(true);
        return true;
    }

    public void BeginAttack(TankAttack attacker)
    {
        this.attacker = attacker;
        
        //now we are attacking
        attackInProgress = true;

        //turn the collider on!
        coll.enabled = true;

        //turn unpause our update
        enabled = true;
        
    }

    /// <summary>
    /// Reports the result to the attacker with a direction along x scaled by attackDirection, then
    /// goes back to idle. Needs BeginAttack to have set attacker first.
    /// </summary>
    public void FinishAttack(bool hit)
    {
        print("Attack finished. Hit? " + hit);
        //call the damage function
        attacker.OnAttackComplete(hit, Vector3.right * attackDirection, trans.position);
        
        //disable the collider
        coll.enabled = false;

        //pause our update
        enabled = false;

        //no longer attacking
        attackInProgress = false;
    }

}
