using UnityEngine;
using System.Collections;

/// <summary>
/// On the VR camera beside VRTimeLimit: fades the view out over fadeTime, then finishes the game by time.
/// </summary>
public class OVRScreenFadeIN_OUT : MonoBehaviour
{
    public float fadeTime = 2.0f;

    /// <summary>
    /// 0 is clear, 1 fully faded.
    /// </summary>
    public float fadeAlpha;

    public void StartFadeOut()
    {
        StartCoroutine(FadeOut());
    }

    IEnumerator FadeOut()
    {
        float elapsed = 0f;
        while (elapsed < fadeTime)
        {
            yield return new WaitForEndOfFrame();
            elapsed += Time.deltaTime;
            fadeAlpha = Mathf.Clamp01(elapsed / fadeTime);
        }
        GameStates.FinishGame(GameStates.FinishType.Time);
    }
}
