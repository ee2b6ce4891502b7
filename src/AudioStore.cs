/*
 * Plays sound clips by name from a dictionary filled once in Awake. The first Play creates the
 * store, and any later store's object destroys itself, so every call uses the first store's clips.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lazily created singleton holding every clip under Resources/audio by name, kept across scene loads.
/// </summary>
public class AudioStore : MonoBehaviour
{
    static AudioStore _instance;
    static AudioStore Instance
    {
        get
        {
            // AddComponent runs Awake at once, which sets _instance, so the getter returns the new
            // store.
            if (_instance == null)
            {
                GameObject newInstance = new GameObject("AudioStore");
                newInstance.AddComponent<AudioStore>();
            }
            return _instance;
        }
    }

    Dictionary<string, AudioClip> clips;

    void Awake()
    {
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }

        _instance = this;
        DontDestroyOnLoad(gameObject);

        clips = new Dictionary<string, AudioClip>();
        foreach (Object clip in Resources.LoadAll("audio", typeof(AudioClip)))
        {
            // Clips with the same name overwrite each other, so the last one loaded wins.
            clips[clip.name] = clip as AudioClip;
        }
    }

    public static void Play(string name)
    {
        if (Instance.clips.ContainsKey(name) == false)
        {
            Debug.LogWarning("Attempting to play missing audio: " + name);
            return;
        }
        AudioSource.PlayClipAtPoint(Instance.clips[name], Vector3.zero);
    }
}
