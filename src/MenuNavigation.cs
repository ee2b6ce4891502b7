/*
 * Holds, per scene, every MenuController by name, the one on show and a stack of the ones shown
 * before it. Menus register themselves in Start; GoTo slides the current menu out to the left and
 * pushes it, GoBack slides it out to the right and pops the previous one back into view, and
 * IsShowing lets only the menu on show take taps.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene-scoped menu history: GoTo hides the menu on show and keeps it, GoBack returns to the one before.
/// </summary>
public class MenuNavigation : MonoBehaviour
{
    static MenuNavigation _instance;
    static MenuNavigation Instance
    {
        get
        {
            if (_instance == null)
            {
                // AddComponent runs Awake at once on an active object, so _instance is already set
                // when the getter returns.
                new GameObject("MenuNavigation", typeof(MenuNavigation));
            }
            return _instance;
        }
    }

    Dictionary<string, MenuController> menus;
    Stack<MenuController> history;
    MenuController showing;

    void Awake()
    {
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        menus = new Dictionary<string, MenuController>();
        history = new Stack<MenuController>();
    }

    public static void Register(MenuController menu)
    {
        // A second menu with the same name replaces the first.
        Instance.menus[menu.name] = menu;
    }

    public static bool IsShowing(MenuController menu)
    {
        return Instance.showing == menu;
    }

    public static void GoTo(string menuName, float time)
    {
        if (!Instance.menus.ContainsKey(menuName))
        {
            Debug.LogWarning("Attempting to go to missing menu: " + menuName);
            return;
        }
        if (Instance.showing != null)
        {
            Instance.showing.Hide(Vector3.left, time);
            Instance.history.Push(Instance.showing);
        }
        Instance.showing = Instance.menus[menuName];
        Instance.showing.Show(time);
    }

    public static void GoBack(float time)
    {
        // With no history, the menu on show stays where it is.
        if (Instance.history.Count == 0)
        {
            return;
        }
        if (Instance.showing != null)
        {
            Instance.showing.Hide(Vector3.right, time);
        }
        Instance.showing = Instance.history.Pop();
        Instance.showing.Show(time);
    }

    public static void ClearStack()
    {
        // showing is kept, so GoBack does nothing until a later GoTo pushes a menu again.
        Instance.history.Clear();
    }
}
