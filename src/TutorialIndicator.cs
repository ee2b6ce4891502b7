/*
 * Puts a tutorial pointer in place when it is created: it is flipped upside down if it sits higher
 * than the lowest fifth of the camera view, then it bobs half a unit along its up direction
 * forever.
 */
using UnityEngine;
using System.Collections;

public class TutorialIndicator : MonoBehaviour
{
	void Awake ()
    {
        Transform trans = transform;
        Vector3 screenPos = Camera.main.WorldToViewportPoint(trans.position);
        // Viewport y runs from 0 at the bottom to 1 at the top, so anything above 0.2 is flipped.
        if (screenPos.y > 0.2f)
        {
            trans.localRotation = Quaternion.Euler(0f, 0f, 180f);
        }

        Hashtable iTweenParams = new Hashtable();
        // Uses the up direction after the flip, so a flipped indicator bobs downward.
        iTweenParams["position"] = trans.localPosition + trans.up * 0.5f;
        iTweenParams["time"] = 1;
        iTweenParams["easetype"] = iTween.EaseType.easeInOutQuad;
        iTweenParams["islocal"] = true;
        // pingPong moves back and forth between the start and target position, one second each
        // way.
        iTweenParams["looptype"] = iTween.LoopType.pingPong;
        // Keeps the bob moving while Time.timeScale is changed, for example set to zero.
        iTweenParams["ignoretimescale"] = true;
        iTween.MoveTo(gameObject, iTweenParams);
	}
}
