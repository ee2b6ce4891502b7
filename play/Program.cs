using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The engine's part: builds the scene "game", then runs frames with the input read from standard input, a line at a
/// time: a frame count, then what is held during those frames (see the README). At the end it prints each visible text.
/// </summary>
public static class Program
{
    public static void Main()
    {
        GameScene.Register();
        Host.LoadScene("game");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Hold(words);
            Host.Frames(int.Parse(words[0]));
        }
        foreach (GameObject go in Host.Scene)
        {
            TextMesh text = go.GetComponent<TextMesh>();
            Renderer renderer = go.GetComponent<Renderer>();
            if (text != null && go.activeInHierarchy && (renderer == null || renderer.enabled) && text.text != "")
                Console.WriteLine(go.name + ": " + text.text);
        }
    }

    static float[] Pair(string value)
    {
        string[] parts = value.Split(',');
        return new[] { float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture) };
    }

    // Everything not named on the line is released.
    static void Hold(string[] words)
    {
        string[] buttons = { "fire", "Fire1", "a", "Button A", "lshoulder", "LeftShoulder", "rshoulder", "RightShoulder" };
        for (int i = 0; i < buttons.Length; i += 2) Host.SetButton(buttons[i + 1], Array.IndexOf(words, buttons[i]) > 0);
        Host.SetKey(KeyCode.Escape, Array.IndexOf(words, "esc") > 0);
        Host.SetAxis("Left_X_Axis", 0);
        Host.SetAxis("Left_Y_Axis", 0);
        Host.SetMouse(Input.mousePosition, false);
        Transform eye = ((OVRCameraRig)UnityEngine.Object.FindObjectOfType(typeof(OVRCameraRig))).centerEyeAnchor;
        eye.localRotation = Quaternion.identity;
        foreach (string word in words)
        {
            string[] kv = word.Split('=');
            if (kv.Length != 2) continue;
            float[] v = Pair(kv[1]);
            if (kv[0] == "stick") { Host.SetAxis("Left_X_Axis", v[0]); Host.SetAxis("Left_Y_Axis", v[1]); }
            if (kv[0] == "mouse") Host.SetMouse(new Vector2(v[0], v[1]), true);
            if (kv[0] == "head") eye.localRotation = Quaternion.Euler(v[1], v[0], 0);
        }
    }

}
