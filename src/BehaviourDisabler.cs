using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene-scoped groups of behaviours that are switched on or off together (pause, attack-stalled, game-start,
/// player-death).
/// </summary>
public class BehaviourDisabler : MonoBehaviour
{
    static BehaviourDisabler _instance;
    static BehaviourDisabler Instance
    {
        get
        {
            if (_instance == null)
            {
                new GameObject("BehaviourDisabler", typeof(BehaviourDisabler));
            }
            return _instance;
        }
    }

    Dictionary<string, List<Behaviour>> groups;

    void Awake()
    {
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        groups = new Dictionary<string, List<Behaviour>>();
    }

    public static void Register(string group, Behaviour behaviour)
    {
        if (!Instance.groups.ContainsKey(group))
        {
            Instance.groups[group] = new List<Behaviour>();
        }
        Instance.groups[group].Add(behaviour);
    }

    public static void Broadcast(string group, bool enable)
    {
        if (!Instance.groups.ContainsKey(group))
        {
            return;
        }
        foreach (Behaviour behaviour in Instance.groups[group])
        {
            // Behaviours destroyed since they registered are skipped.
            if (behaviour != null)
            {
                behaviour.enabled = enable;
            }
        }
    }
}
