using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine and the game keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh launch: the game's statics cleared, the scene "game" built by the start's own builder
/// and one frame run.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        foreach (Type type in typeof(GameStates).Assembly.GetTypes())
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!field.IsLiteral && !field.IsInitOnly)
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
        GameScene.Register();
        Host.LoadScene("game");
        Host.Frame();
    }

    protected static GameObject Find(string name) { return Host.Scene.FirstOrDefault(g => g.name == name); }
    protected static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
    protected static int Count(string name) { return Host.Scene.Count(g => g.name == name); }
    protected static string Text(string name) { return Get<TextMesh>(name).text; }

    protected static void Press(string button, int frames = 1)
    {
        Host.SetButton(button, true);
        Host.Frames(frames);
        Host.SetButton(button, false);
        Host.Frame();
    }

    protected static void PressEscape(int heldFrames)
    {
        Host.SetKey(KeyCode.Escape, true);
        Host.Frames(heldFrames);
        Host.SetKey(KeyCode.Escape, false);
        Host.Frame();
    }

    protected static void Tap(Vector2 pixel)
    {
        Host.SetMouse(pixel, true);
        Host.Frame();
        Host.SetMouse(pixel, false);
        Host.Frame();
    }

    /// <summary>The pixel where a UI point (pixel units, origin at the screen's centre) shows.</summary>
    protected static Vector2 Ui(float x, float y) { return new Vector2(x + Screen.width / 2, y + Screen.height / 2); }

    /// <summary>The pixel where the main camera sees a world point.</summary>
    protected static Vector2 Seen(Vector3 world)
    {
        Vector3 v = Camera.main.WorldToViewportPoint(world);
        return new Vector2(v.x * Screen.width, v.y * Screen.height);
    }

    /// <summary>Shoots the nail gun (RightShoulder) along the centre eye: at the start object this starts the round.</summary>
    protected static void Shoot() { Press("RightShoulder"); }

    protected static void RemoveEnemies()
    {
        foreach (GameObject go in Host.Scene.Where(g => g.CompareTag("Enemy"))) UnityEngine.Object.Destroy(go);
        Host.Frame();
    }

}
