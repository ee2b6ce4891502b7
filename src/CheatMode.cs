/*
 * Adds a "Cheats On/Off" toggle that exists only in development builds. Clicking it flips the
 * static on flag. At "game-start" it grants 100 ammo if the flag is on, then removes itself.
 */
using UnityEngine;
using System.Collections;

public class CheatMode : MonoBehaviour
{
    /// <summary>
    /// Static, so the flag outlives this object after it is destroyed.
    /// </summary>
    public static bool on = false;

    TextMesh text;

    void Start()
    {
        if (BuildInfo.IsDevelopment == false)
        {
            // Outside development builds the toggle is removed before it subscribes to anything.
            Destroy( gameObject );
            return;
        }

        Renderer[] renderers = GetComponentsInChildren<Renderer>();

        foreach(Renderer renderer in renderers)
        {
            renderer.enabled = true;
        }

        text = GetComponentInChildren<TextMesh>();

        if (on)
        {
            text.text = "Cheats On";
        }
        else
        {
            text.text = "Cheats Off";
        }

        MessagePasser.subscribe("game-start", OnGameStart);
    }

    /// <summary>
    /// Unity calls this only when the object has a collider that was clicked.
    /// </summary>
    void OnMouseDown()
    {
        on = !on;
        if (on)
        {
            text.text = "Cheats On";
        }
        else
        {
            text.text = "Cheats Off";
        }
    }

    void OnGameStart(string message, Hashtable args)
    {
        if (on)
        {
            AmmoTracker.AddAmmo(100);
        }
        // The toggle is removed at game start whether or not the cheat was applied.
        Destroy(gameObject);
    }
}
