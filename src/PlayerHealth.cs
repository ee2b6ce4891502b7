/*
 * Shows the player's health as a bar that slides in from the right at "game-start" and out again
 * at "player-death". Update sets the child fill's Y scale to current health divided by maximum
 * health; it runs only after game start because Start disables the component.
 */
using UnityEngine;
using System.Collections;

public class PlayerHealth : MonoBehaviour
{
    Transform fillTrans;

    Vector3 showPos;
    Vector3 hidePos;

    void Start()
    {
        SpriteRenderer sprite = GetComponent<SpriteRenderer>();
        Vector3 size = sprite.bounds.size;

        showPos = transform.position;
        // The hidden position is one sprite width to the right of the placed position.
        hidePos = showPos + Vector3.right * size.x;
        transform.position = hidePos;

        // The first child is the fill sprite that Update scales.
        fillTrans = transform.GetChild(0);

        MessagePasser.subscribe("game-start", OnStart);
        MessagePasser.subscribe("player-death", OnDeath);

        enabled = false;
    }

    void OnStart(string messageType, Hashtable args)
    {
        enabled = true;
        renderer.enabled = true;
        // The fill's renderer is switched on as well as the frame's, so both appear together.
        fillTrans.renderer.enabled = true;

        Hashtable iTweenParams = new Hashtable();
        iTweenParams["position"] = showPos;
        iTweenParams["time"] = 0.5f;
        iTweenParams["easetype"] = iTween.EaseType.easeOutQuad;

        iTween.MoveTo(gameObject, iTweenParams);
    }

    void OnDeath(string messageType, Hashtable args)
    {
        Hashtable iTweenParams = new Hashtable();
        iTweenParams["position"] = hidePos;
        iTweenParams["time"] = 0.5f;
        iTweenParams["easetype"] = iTween.EaseType.easeInQuad;

        iTween.MoveTo(gameObject, iTweenParams);
    }

    void Update()
    {
        // Both values are cast to float to avoid integer division: 3 of 4 gives 0.75 rather than
        // 0.
        float health = ((float)HealthTracker.health / (float)HealthTracker.healthMax);
        Vector3 scale = new Vector3(1, health, 1);
        fillTrans.localScale = scale;
    }
}
