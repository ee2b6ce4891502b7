/*
 * Makes a pickup that adds ammoContent ammo and announces the nails tutorial message when it
 * wakes. It is destroyed only if AmmoTracker accepts the ammo.
 */
using System.Collections;
using UnityEngine;

public class NailGunPickup : Pickup
{
    public int ammoContent = 10;

    void Awake()
    {
        System.Collections.Hashtable messageArgs = new System.Collections.Hashtable();
        messageArgs["target"] = transform;
        MessagePasser.send("tutorial-pickup-nails", messageArgs);
    }

    public override bool OnCollected()
    {
        // If AddAmmo returns false, the object is left in place and can be collected later.
        bool collected = AmmoTracker.AddAmmo(ammoContent);

        if (collected)
        {
            GUIAudio.PlayPickup();
            Destroy(gameObject);
        }
        
        return collected;
    }
}
