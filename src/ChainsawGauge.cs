/*
 * Drives a vertical fill bar from the chainsaw's state. While the "attack-stalled" message is in
 * effect it shows Chainsaw.pullLeft; otherwise it shows StallHandler.normalisedHeat. The stall
 * flag is switched by the "attack-stalled" and "attack-stalled-ended" messages.
 */
using UnityEngine;
using System.Collections;

public class ChainsawGauge : MonoBehaviour
{
    Transform fillTrans;

    Vector3 showPos;
    Vector3 hidePos;

    bool stalled;
    float heat;

    void Start()
    {
        SpriteRenderer sprite = GetComponent<SpriteRenderer>();
        Vector3 size = sprite.bounds.size;

        showPos = transform.position;
        // The first child is taken to be the fill sprite whose Y scale Update sets.
        fillTrans = transform.GetChild(0);

        MessagePasser.subscribe("attack-stalled", OnStalled);
        MessagePasser.subscribe("attack-stalled-ended", OnStallEnded);
        MessagePasser.subscribe("game-start", OnStart);
    }

    void Update()
    {
        if (stalled)
        {
            heat = Chainsaw.pullLeft;
        }
        else
        {
            heat = StallHandler.normalisedHeat;
        }
        // Squaring the value makes the bar rise slowly at first: a heat of 0.5 fills only a
        // quarter of the height, and 1 fills it completely.
        Vector3 scale = new Vector3(1, heat * heat, 1);
        fillTrans.localScale = scale;
    }

    void OnStart(string messageType, Hashtable args)
    {
        enabled = true;
        renderer.enabled = true;
        fillTrans.renderer.enabled = true;
    }

    void OnStalled(string messageType, Hashtable args)
    {
        stalled = true;
    }

    void OnStallEnded(string messageType, Hashtable args)
    {
        stalled = false;
    }

    
}
