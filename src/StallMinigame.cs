/*
 * Runs the chainsaw restart minigame: the object slides up into view in front of the camera, then
 * counts pulls from either a stick flick or a drag of the starter handle. When requiredPulls is
 * reached it broadcasts "attack-stalled" as true, slides away and, once the slide ends, sends
 * "attack-stalled-ended" and destroys itself. Input is ignored until the slide-in finishes, and a
 * player death ends it early without the tutorial-complete message.
 */
using System.Collections;
using UnityEngine;

public class StallMinigame : MonoBehaviour
{
    public int requiredPulls = 2;
    public float pullDistance = 0.5f;
    public AudioClip stallAudio;
    public AudioClip pullAudio;
    public AudioClip restartAudio;
    /// <summary>
    /// Set while the stick is pushed past a flick, so one push counts only one pull.
    /// </summary>
    public bool flicked = false;

    Transform trans;
    Vector3 showingPos;
    Vector3 hiddenPos;
    SphereCollider starterCollider;
    Transform starterTransform;
    Vector3 starterBasePos;
    int currentPulls = 0;
    Vector2? pullStart;
    Vector2? lastTouch;
    float touchDistance;

    void Awake()
    {
        flicked = false;
        trans = transform;
        showingPos = trans.position;
        // Four units below the placed position, the same offset CompleteMinigame slides back to.
        hiddenPos = showingPos + Vector3.down * 4f;
        // Parenting to the camera keeps the minigame fixed in view; the positions are then used as
        // local offsets from the camera.
        trans.parent = Camera.main.transform;
        trans.localPosition = hiddenPos;

        starterCollider = GetComponentInChildren<SphereCollider>();
        starterTransform = starterCollider.transform;

        AudioSource.PlayClipAtPoint(stallAudio, Vector3.zero);

        iTween.ShakeRotation(gameObject, Vector3.one * 2f, 1.0f);

        Hashtable iTweenParams = new Hashtable();
        iTweenParams["position"] = showingPos;
        iTweenParams["time"] = 0.5f;
        iTweenParams["easetype"] = iTween.EaseType.easeOutQuad;
        iTweenParams["islocal"] = true;
        // iTween calls the named method on this object when the slide finishes.
        iTweenParams["oncomplete"] = "OnStartMoveComplete";

        iTween.MoveTo(gameObject, iTweenParams);

        // Input handling in FixedUpdate stays off until OnStartMoveComplete, so pulls cannot count
        // mid-slide.
        enabled = false;

        MessagePasser.subscribe("player-death", OnPlayerDeath);
    }

    void OnStartMoveComplete()
    {
        // Captured after the slide so the handle snaps back to its settled world position after
        // each drag.
        starterBasePos = starterTransform.position;
        enabled = true;

        Hashtable messageArgs = new Hashtable();
        messageArgs["target"] = starterTransform;
        MessagePasser.send("tutorial-stall", messageArgs);
    }

    void FixedUpdate()
    {
        float yaw = Input.GetAxis("Left_Y_Axis");
        float pitch = Input.GetAxis("Left_X_Axis");

        if (flicked)
        {
            // Both axes must return inside ±0.2 before another flick counts; values between 0.2
            // and 0.7 change nothing.
            if (pitch < 0.2f && pitch > -0.2f && yaw < 0.2f && yaw > -0.2f)
            {
                flicked = false;
                Debug.Log("flick reset:" + currentPulls);
            }
        }
        else if (pitch > 0.7f || pitch < -0.7f || yaw > 0.7f || yaw < -0.7f)
        {
            Debug.Log("flicked:" + currentPulls);
            flicked = true;
            iTween.ShakeRotation(gameObject, Vector3.one * 5f, 0.5f);
            AudioSource.PlayClipAtPoint(pullAudio, Vector3.zero);
            currentPulls++;
            if (currentPulls >= requiredPulls)
            {
                CompleteMinigame(false);
                // Returning skips touch handling on the frame the minigame ends.
                return;
            }
        }

        // With no drag in progress, a new touch starts one only if its ray hits the starter handle
        // within 5 units.
        if (pullStart == null)
        {
            Vector2? touch = InputAbstract.getTouch(true);
            if (touch.HasValue)
            {
                Ray ray = Camera.main.ScreenPointToRay(touch.Value * Screen.height);
                Debug.DrawRay(ray.origin, ray.direction * 5f, Color.cyan, 0.5f);

                RaycastHit info;
                if (starterCollider.Raycast(ray, out info, 5f))
                {
                    pullStart = touch;
                    Vector3 d = starterTransform.position - ray.origin;
                    // The handle's distance along the ray is stored so dragging keeps it at the
                    // same depth from the camera.
                    touchDistance = d.magnitude;
                }
            }
            lastTouch = touch;
        }
        else
        {
            Vector2? touch = InputAbstract.getTouch(false);
            if (!touch.HasValue)
            {
                // Lifting the finger cancels the drag and returns the handle to its base position
                // without counting a pull.
                pullStart = null;
                starterTransform.position = starterBasePos;
            }
            else
            {
                Ray ray = Camera.main.ScreenPointToRay(touch.Value * Screen.height);
                // The handle follows the finger along the camera ray at the stored distance.
                starterTransform.position = ray.origin + ray.direction * touchDistance;

                // The difference is in the height-scaled touch units, so the default pullDistance
                // of 0.5 means half the screen height.
                Vector2 diff = touch.Value - pullStart.Value;
                // Comparing squared lengths avoids a square root: 0.5 becomes 0.25.
                if (diff.sqrMagnitude >= pullDistance * pullDistance)
                {
                    iTween.ShakeRotation(gameObject, Vector3.one * 5f, 0.5f);
                    AudioSource.PlayClipAtPoint(pullAudio, Vector3.zero);
                    currentPulls++;
                    if (currentPulls >= requiredPulls)
                    {
                        CompleteMinigame(false);
                    }
                    // The drag ends after each counted pull, so another pull needs a fresh touch
                    // on the handle.
                    pullStart = null;
                    starterTransform.position = starterBasePos;
                }
            }
            lastTouch = touch;
        }
    }

    /// <summary>
    /// Ends the minigame: re-enables the behaviours registered under "attack-stalled", plays the
    /// restart sound and slides the object away. disableTutorial is true only when the player died,
    /// and then "tutorial-stall-complete" is not sent.
    /// </summary>
    void CompleteMinigame(bool disableTutorial)
    {
        enabled = false;
        BehaviourDisabler.Broadcast("attack-stalled", true);
        AudioSource.PlayClipAtPoint(restartAudio, Vector3.zero);
        Hashtable iTweenParams = new Hashtable();
        iTweenParams["position"] = showingPos + Vector3.down * 4f;
        iTweenParams["time"] = 0.5f;
        iTweenParams["easetype"] = iTween.EaseType.easeInQuad;
        iTweenParams["islocal"] = true;
        iTweenParams["oncomplete"] = "OnEndMoveComplete";

        iTween.MoveTo(gameObject, iTweenParams);

        if (disableTutorial == false)
        {
            MessagePasser.send("tutorial-stall-complete", null);
        }
    }

    void OnEndMoveComplete()
    {
        // Unsubscribing before the object is destroyed keeps MessagePasser from calling a handler
        // on it later.
        MessagePasser.unsubscribe("player-death", OnPlayerDeath);
        // StallHandler and ChainsawGauge listen for this message to bring back the attack and
        // clear the stall state.
        MessagePasser.send("attack-stalled-ended", null);
        Destroy(gameObject);
    }

    void OnPlayerDeath(string messageType, System.Collections.Hashtable args)
    {
        if (this.gameObject == null)
        {
            return;
        }

        CompleteMinigame(true);
    }
}
