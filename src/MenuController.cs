using UnityEngine;
using System.Collections;

/// <summary>
/// Base of the tap menus: while the menu is on show, a tap that hits one of its own child colliders, seen through
/// the UI camera, is passed on as a button press by the collider's name.
/// </summary>
public abstract class MenuController : MonoBehaviour
{
    Vector3 showPos;
    Camera menuCamera;

    public abstract void OnButtonPress(string name);

    // Start, not Awake: GameOverUI has an Awake of its own.
    void Start()
    {
        showPos = transform.localPosition;
        menuCamera = ((UICamera)FindObjectOfType(typeof(UICamera))).camera;
        MenuNavigation.Register(this);
        // Menus sit above the world: after the pause bar (100), before pickups (80) and the nail gun (-1).
        TapDetector.Subscribe(OnTap, 90);
    }

    bool OnTap(Vector2 location)
    {
        // A menu that is not on show takes no taps: they go on to the pickups and the nail gun.
        if (!MenuNavigation.IsShowing(this))
        {
            return false;
        }
        Ray ray = menuCamera.ScreenPointToRay(location * Screen.height);
        RaycastHit hit;
        Collider pressed = null;
        float nearest = float.MaxValue;
        foreach (Collider button in GetComponentsInChildren<Collider>())
        {
            if (button.Raycast(ray, out hit, 100f) && hit.distance < nearest)
            {
                nearest = hit.distance;
                pressed = button;
            }
        }
        if (pressed == null)
        {
            return false;
        }
        OnButtonPress(pressed.name);
        return true;
    }

    /// <summary>
    /// Slides the menu out of view along direction over time.
    /// </summary>
    public void Hide(Vector3 direction, float time)
    {
        MoveTo(showPos + direction * UICamera.getSize().x, time);
    }

    /// <summary>
    /// Slides the menu back to where the scene placed it.
    /// </summary>
    public void Show(float time)
    {
        MoveTo(showPos, time);
    }

    void MoveTo(Vector3 position, float time)
    {
        Hashtable iTweenParams = new Hashtable();
        iTweenParams["position"] = position;
        iTweenParams["time"] = time;
        iTweenParams["islocal"] = true;
        iTweenParams["easetype"] = iTween.EaseType.easeInOutQuad;
        iTween.MoveTo(gameObject, iTweenParams);
    }
}
