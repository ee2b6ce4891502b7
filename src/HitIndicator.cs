using UnityEngine;
using System.Collections;

/// <summary>
/// Flashes a hit marker for showTime seconds when the player takes damage from attackerType, placed
/// over the hit point and flipped toward the hit side.
/// </summary>
public class HitIndicator : MonoBehaviour
{
    public string attackerType = "ZombieAttack";
    public AnimationCurve alphaCurve;
    public float showTime = 1f;

    float timer;

    SpriteRenderer rend;

    float curveHeightScale;
    float curveTimeScale;

    Color baseColor;

    void Start()
    {
        rend = renderer as SpriteRenderer;
        baseColor = rend.color;

        enabled = false;

        MessagePasser.subscribe("player-damage-reaction", OnDamage);

        //calc scale factors for curves
        //height scale to get alpha from 1-0
        //time scale to get space from 0 - showTime to actual curve.

        //height scaling;
        float maxHeight = 0f;
        float maxTime = 0f;

        foreach (Keyframe key in alphaCurve.keys)
        {
            if (key.value > maxHeight)
            {
                maxHeight = key.value;
            }
            // The last key's time is taken as the curve length, assuming keys are in time order.
            maxTime = key.time;
        }
        // Maps 0 to showTime onto the curve's length; with a curve of length 2 and showTime 1 the
        // scale is 2.
        curveTimeScale = maxTime / showTime;
        // Normalises the highest key to alpha 1; with a peak of 0.5 the scale is 2.
        curveHeightScale = 1f / maxHeight;
    }

    void Update()
    {
        //set alpha of colour to alpha curve.

        Color col = baseColor;
        float sample = alphaCurve.Evaluate(timer * curveTimeScale) * curveHeightScale;
        col.a = sample * baseColor.a;
        rend.color = col;

        //run timer
        timer += Time.deltaTime;
        if (timer >= showTime)
        {
            enabled = false;
            rend.enabled = false;
        }
    }

    void OnDamage(string message, Hashtable args)
    {
        // Damage from any other attacker is ignored, so each indicator shows only its own type.
        string attacker = args["attacker"] as string;

        if(attacker != attackerType)
        {
            return;
        }

        timer = 0f;
        enabled = true;
        rend.enabled = true;


        Vector3? damageLoc = args["location"] as Vector3?;
        Vector3? damageDir = args["direction"] as Vector3?;

        if( damageDir.HasValue )
        {
            Vector3 scaleFlip = transform.localScale;
            // The x scale takes the negated x of the hit direction, mirroring the sprite toward
            // the side of the hit.
            scaleFlip.x = -damageDir.Value.x;
            transform.localScale = scaleFlip;
        }

        if (damageLoc.HasValue)
        {
            Vector3 screenPos = Camera.main.WorldToViewportPoint(damageLoc.Value);

            Vector2 screenSize = UICamera.getSize();
            // Viewport 0 to 1 is converted to UI units centred on the screen, e.g. 0.75 on a width
            // of 20 gives 5.
            screenPos.x = (screenPos.x - 0.5f) * screenSize.x;
            screenPos.y = (screenPos.y - 0.5f) * screenSize.y;
            screenPos.z = 0f;

            transform.position = screenPos;
        }
    }

}
