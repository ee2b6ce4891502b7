using UnityEngine;

/// <summary>
/// Opens the tank's attack proxy; a player hit on the proxy within attackTime counters the attack, otherwise it lands.
/// </summary>
public class TankAttack : ActorAttack
{
    public TankAttackProxy proxy;
    public float attackTime = 2f;

    AttackTrigger attackTrigger;
    float attackTimer;

    void Awake()
    {
        //no attack is running yet
        enabled = false;
    }

    public override void OnAttack(Vector3 location, ActorAttackTarget target, AttackTrigger trigger)
    {
        //send the attack message
        target.OnAttack(this);

        attackTrigger = trigger;
        attackTimer = attackTime;
        proxy.BeginAttack(this);
        enabled = true;
    }

    void Update()
    {
        attackTimer -= Time.deltaTime;
        if (attackTimer <= 0)
        {
            //the player did not hit the proxy in time
            enabled = false;
            proxy.FinishAttack(false);
        }
    }

    public void OnAttackComplete(bool hit, Vector3 direction, Vector3 position)
    {
        enabled = false;
        if (hit)
        {
            print("Tank attack countered");
            return;
        }
        attackTrigger.AttackRelease(this);
    }

    public override void _onTargetDeath()
    {
        //stop attacking a dead player
        enabled = false;
    }
}
