using UnityEngine;

/// <summary>
/// Progress kept in PlayerPrefs, so it outlives a reload and, on a device, the app.
/// </summary>
public static class ProgressTracker
{
    public static int highScore
    {
        get { return PlayerPrefs.GetInt("highScore"); }
        set { PlayerPrefs.SetInt("highScore", value); }
    }

    public static int currentCoins
    {
        get { return PlayerPrefs.GetInt("coins"); }
    }
}
