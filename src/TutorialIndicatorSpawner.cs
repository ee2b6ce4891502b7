/*
 * Shows and hides one tutorial indicator at a time through a lazily found or created singleton.
 * Show creates a copy of prefab at a location and keeps a reference to it; Hide destroys that
 * copy. A spawner made on demand has no prefab, so Show does nothing until one is assigned in a
 * scene.
 */
using UnityEngine;

public class TutorialIndicatorSpawner : MonoBehaviour
{
    static TutorialIndicatorSpawner _instance;
    public static TutorialIndicatorSpawner Instance
    {
        get
        {
            // Creating the component runs Awake, which sets _instance before the getter returns.
            if (_instance == null)
            {
                GameObject newInstance = new GameObject("TutorialIndicatorSpawner");
                newInstance.AddComponent<TutorialIndicatorSpawner>();
            }
            return _instance;
        }
    }

    public GameObject prefab;
    GameObject indicator;

    void Awake()
    {
        if (_instance != null)
        {
            // Only the extra component is removed; its GameObject remains.
            Destroy(this);
            return;
        }

        _instance = this;
    }

    public static void Show(Vector3 location)
    {
        if (Instance.prefab != null)
        {
            // The reference is replaced on each call, so Hide can remove only the most recent
            // indicator.
            Instance.indicator = Instantiate(Instance.prefab, location, Quaternion.identity) as GameObject;
        }
    }

    public static void Hide()
    {
        if (Instance.indicator != null)
        {
            Destroy(Instance.indicator);
        }
    }
}
