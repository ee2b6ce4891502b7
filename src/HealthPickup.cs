/*
 * Makes a pickup that adds healthContent health and announces the health tutorial message when it
 * wakes. It is destroyed only when HealthTracker accepts the health.
 */
using System.Collections;
using UnityEngine;

public class HealthPickup : Pickup
{
    public int healthContent = 1;

    void Awake()
    {
        System.Collections.Hashtable messageArgs = new System.Collections.Hashtable();
        messageArgs["target"] = transform;
        MessagePasser.send("tutorial-pickup-health", messageArgs);
    }

    public override bool OnCollected()
    {
        // On false the object stays, so a later tap or the auto-collect in Pickup.Update can try
        // again.
        bool collected = HealthTracker.AddHealth(healthContent);

        if (collected)
        {
            GUIAudio.PlayPickup();
            Destroy(gameObject);
        }
        
        return collected;
    }
}
