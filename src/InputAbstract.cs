using UnityEngine;

/// <summary>
/// The touch in screen-height units (pixels divided by Screen.height). Unity reports the first touch as mouse button 0
/// too, so the mouse covers both.
/// </summary>
public static class InputAbstract
{
    /// <summary>
    /// Null when there is no touch; with newTouch only a touch that began this frame.
    /// </summary>
    public static Vector2? getTouch(bool newTouch)
    {
        bool touching = newTouch ? Input.GetMouseButtonDown(0) : Input.GetMouseButton(0);
        if (!touching)
        {
            return null;
        }
        return new Vector2(Input.mousePosition.x / Screen.height, Input.mousePosition.y / Screen.height);
    }
}
