/*
 * Tracks chainsaw heat while the fire button is held and triggers a stall when heat reaches
 * stallThreshold. Heat rises at heatRate per second while "Fire1" or "Button A" is held and cools
 * at cooldownRate otherwise, never dropping below zero. On a stall it broadcasts "attack-stalled"
 * through BehaviourDisabler and MessagePasser, starts the chainsaw's stall, and hides the attack
 * object until "attack-stalled-ended" shows it again.
 */
using System.Collections;
using UnityEngine;

public class StallHandler : MonoBehaviour
{
    public GameObject minigamePrefab;

    public float stallThreshold = 6.0f;
    public float heatRate = 1.0f;
    public float cooldownRate = 0.75f;

    public AttackDingus dingus;
    public Chainsaw chainsawObject;

    static StallHandler _instance = null;

    private float currentHeat = 0.0f;

    /// <summary>
    /// Heat as a fraction of the threshold, from 0 to just under 1; it reads 0 when no handler
    /// exists.
    /// </summary>
    public static float normalisedHeat
    {
        get
        {
            if (_instance == null)
            {
                return 0f;
            }
            return _instance.currentHeat / _instance.stallThreshold;
        }
    }

    void Awake()
	{
        // Only the first handler is kept; a later one destroys its whole GameObject.
        if (_instance != null)
        {
            Debug.LogWarning("Duplicate StallHandler, Awake when one already exists");
            Destroy(gameObject);
            return;
        }

        _instance = this;

        // This component is registered under the same "attack-stalled" key that FixedUpdate
        // broadcasts.
        BehaviourDisabler.Register("attack-stalled", this);
        MessagePasser.subscribe("attack-stalled-ended", stallended);
    }


	void FixedUpdate()
	{
        if (Input.GetButton("Fire1") || Input.GetButton("Button A"))
        {
            // Scaled by the fixed step, so with the defaults holding fire for 6 seconds reaches
            // the threshold of 6.
            currentHeat += heatRate * Time.fixedDeltaTime;

            
            if ( currentHeat >= stallThreshold )
            {
                // Heat restarts from zero, so after the minigame ends the full 6 seconds are
                // needed again.
                currentHeat = 0.0f;
                BehaviourDisabler.Broadcast("attack-stalled", false);
               
                MessagePasser.send("attack-stalled", null);
                chainsawObject.startStalled();
                dingus.gameObject.SetActive(false);
            }
        }
        else
        {
            // At 0.75 per second, cooling from the threshold of 6 back to 0 takes 8 seconds.
            currentHeat -= cooldownRate * Time.fixedDeltaTime;
            if (currentHeat < 0f)
            {
                currentHeat = 0f;
            }
        }
	}

    void stallended(string message, System.Collections.Hashtable args)
    {
        Debug.Log("stall ended reenable chainsaw");
        // Brings back the attack object hidden when the stall began.
        dingus.gameObject.SetActive(true);
    }

	
}
