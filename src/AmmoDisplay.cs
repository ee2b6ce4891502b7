/*
 * Shows the player's ammo count on a panel that slides in from the left while the count is above
 * zero and slides back out when it reaches zero. Start parks the panel one sprite width to the
 * left and disables the component, so Update only starts polling AmmoTracker once the "game-start"
 * message arrives. "player-death" tweens it out and deactivates the object. The showing flag
 * records which way the last slide went, so a tween starts only when the count crosses between
 * zero and non-zero, not every frame.
 */
using UnityEngine;
using System.Collections;

public class AmmoDisplay : MonoBehaviour
{
    TextMesh text;
    Vector3 showPos;
    Vector3 hidePos;
    bool showing;

    void Start()
    {
        text = GetComponentInChildren<TextMesh>();
        text.text = string.Empty;

        MessagePasser.subscribe("player-death", onDeath);
        MessagePasser.subscribe("game-start", OnStart);

        SpriteRenderer sprite = GetComponent<SpriteRenderer>();
        Vector3 size = sprite.bounds.size;

        showPos = transform.position;
        // The hidden spot is one sprite width left of where the panel was placed; a sprite 3 units
        // wide is parked 3 units to the left.
        hidePos = showPos + Vector3.left * size.x;
        transform.position = hidePos;

        // Keeps Update from running before the game starts; OnStart turns it back on.
        enabled = false;
    }

    void OnStart(string messageType, System.Collections.Hashtable args)
    {
        enabled = true;
        renderer.enabled = true;
        // Slid in below, so Update slides it out again while the count is zero.
        showing = true;

        Hashtable iTweenParams = new Hashtable();
        iTweenParams["position"] = showPos;
        iTweenParams["time"] = 0.5f;
        iTweenParams["easetype"] = iTween.EaseType.easeOutQuad;

        iTween.MoveTo(gameObject, iTweenParams);
    }

    void Update()
    {
        int ammoCount = AmmoTracker.AmmoCount;

        // A tween starts only on the change: ammo going from 5 to 0 sets showing to false once,
        // and later frames at 0 do nothing.
        if (ammoCount == 0)
        {
            text.text = string.Empty;
            if (showing == true)
            {
                showing = false;

                Hashtable iTweenParams = new Hashtable();
                iTweenParams["position"] = hidePos;
                iTweenParams["time"] = 0.5f;
                iTweenParams["easetype"] = iTween.EaseType.easeInQuad;

                iTween.MoveTo(gameObject, iTweenParams);
            }
        }
        else
        {
            // Concatenating with an empty string turns the int into its decimal text.
            text.text = string.Empty + ammoCount;
            if (showing == false)
            {
                showing = true;

                Hashtable iTweenParams = new Hashtable();
                iTweenParams["position"] = showPos;
                iTweenParams["time"] = 0.5f;
                iTweenParams["easetype"] = iTween.EaseType.easeOutQuad;

                iTween.MoveTo(gameObject, iTweenParams);
            }
        }
    }

    void onDeath(string message, Hashtable messageArgs)
    {
        Hashtable iTweenParams = new Hashtable();
        iTweenParams["position"] = hidePos;
        iTweenParams["time"] = 0.5f;
        iTweenParams["easetype"] = iTween.EaseType.easeInQuad;
        iTween.MoveTo(gameObject, iTweenParams);
        gameObject.SetActive( false );
    }
}
