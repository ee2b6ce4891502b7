/*
 * Writes the current coin total, prefixed with "C", to the attached TextMesh every frame.
 */
using UnityEngine;

public class CoinCounter : MonoBehaviour
{
    TextMesh text;

    void Start()
    {
        text = GetComponent<TextMesh>();
    }

    void Update()
    {
        text.text = "C" + ProgressTracker.currentCoins;
    }
}
