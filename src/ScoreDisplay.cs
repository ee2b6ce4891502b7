/*
 * Shows the score on a panel that slides in from the left once the displayed score is non-zero and
 * slides out at zero. Each frame the displayed number moves halfway toward ScoreTracker.Score
 * instead of jumping, and the showing flag ensures a slide starts only on a change between zero
 * and non-zero. "player-death" tweens it out and deactivates the object.
 */
using UnityEngine;
using System.Collections;

public class ScoreDisplay : MonoBehaviour
{
    int displayScore;
    TextMesh text;
    Vector3 showPos;
    Vector3 hidePos;
    bool showing;

    void Start()
    {
        text = GetComponentInChildren<TextMesh>();
        text.text = string.Empty;
        MessagePasser.subscribe("player-death", onDeath);

        SpriteRenderer sprite = GetComponent<SpriteRenderer>();
        Vector3 size = sprite.bounds.size;

        showPos = transform.position;
        hidePos = showPos + Vector3.left * size.x;
        // Unlike the ammo panel, this component stays enabled, so Update runs from the first frame
        // and a score of 0 keeps it hidden.
        transform.position = hidePos;
    }

    void Update()
    {
        int score = ScoreTracker.Score;

        //smooth display changes
        displayScore = (displayScore + score + 1) / 2;

        if (displayScore == 0)
        {
            text.text = string.Empty;
            // A slide starts only on the frame the displayed score becomes zero; later zero frames
            // do nothing.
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
            
            // Shows the smoothed value, not the true score, so the text counts up over a few
            // frames.
            text.text = string.Empty + displayScore;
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
