using UnityEngine;

public static class BuildInfo
{
    /// <summary>
    /// True in a development build.
    /// </summary>
    public static bool IsDevelopment
    {
        get { return Debug.isDebugBuild; }
    }
}
