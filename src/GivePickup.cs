/*
 * Makes a pickup that gives health when healthContent is above zero and ammo otherwise, so health
 * wins if both are set. It announces the matching tutorial message when it wakes.
 */
using System.Collections;
using UnityEngine;

public class GivePickup : Pickup
{
    public int healthContent = 0;
    public int ammoContent = 10;

    void Awake()
    {
        System.Collections.Hashtable messageArgs = new System.Collections.Hashtable();
        // The tutorial listener receives this pickup's transform under the "target" key.
        messageArgs["target"] = transform;

        if (healthContent > 0)
        {
            MessagePasser.send("tutorial-pickup-health", messageArgs);
        }
        else
        {
            MessagePasser.send("tutorial-pickup-nails", messageArgs);
        }
    }

    public override bool OnCollected()
    {
        bool collected;
        if (healthContent > 0)
        {
            // The tracker's return value decides whether the pickup is used up.
            collected = HealthTracker.AddHealth(healthContent);
        }
        else
        {
            collected = AmmoTracker.AddAmmo(ammoContent);
        }

        // If the tracker refuses, the pickup stays in the world and false goes back to the caller.
        if (collected)
        {
            GUIAudio.PlayPickup();
            Destroy(gameObject);
        }
        
        return collected;
    }
}
