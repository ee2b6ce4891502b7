using UnityEngine;

/// <summary>
/// Cuts off the body part that a hit strikes, then turns the zombie into a ragdoll and scores the kill.
/// </summary>
public class ZombieDamage : ActorDamage
{
    bool dying; //stops a dead zombie taking more hits

    public override bool processHit(Ray attackRay, float attackRange, Vector3 direction)
    {
        if (dying)
            return false;

        //find the location the attack strikes first
        DismembermentLocations.Location struck = null;
        float nearest = attackRange;
        RaycastHit hit;
        foreach (DismembermentLocations.Location loc in GetComponent<DismembermentLocations>().locations)
        {
            Collider coll = loc.GetCollider();
            if (coll != null && coll.enabled && coll.Raycast(attackRay, out hit, nearest))
            {
                nearest = hit.distance;
                struck = loc;
            }
        }
        if (struck == null)
            return false;

        //cut the part off at its bone
        GameObject part = Instantiate(struck.cutoffPrefab, struck.bone.position, struck.bone.rotation) as GameObject;
        part.GetComponent<DismemberedPart>().BaseTransform = struck.bone;
        struck.bodyRenderer.enabled = false;
        struck.GetCollider().enabled = false;

        //die as a rat swarm does
        dying = true;
        GetComponent<ActorMovement>().Stop();
        //a throw in flight ends with the zombie, so its landing does not resume the movement
        iTween.Stop(gameObject);
        collider.enabled = false;
        GetComponent<RagdollController>().ApplyRagdoll();
        SendMessage("OnDeath", SendMessageOptions.DontRequireReceiver);
        MessagePasser.send("score", null);
        return true;
    }
}
