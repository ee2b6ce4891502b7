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
    // Per group, the behaviours that its switch-off turned off, to be turned back on by its switch-on.
    Dictionary<string, List<Behaviour>> switchedOff;

    void Awake()
    {
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        groups = new Dictionary<string, List<Behaviour>>();
        switchedOff = new Dictionary<string, List<Behaviour>>();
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
        if (!enable)
        {
            if (!Instance.switchedOff.ContainsKey(group))
            {
                Instance.switchedOff[group] = new List<Behaviour>();
            }
            // Only the behaviours that are on are remembered: those off for another reason stay off on switch-on.
            foreach (Behaviour behaviour in Instance.groups[group])
            {
                if (behaviour != null && behaviour.enabled)
                {
                    behaviour.enabled = false;
                    Instance.switchedOff[group].Add(behaviour);
                }
            }
            return;
        }
        // A group never switched off turns all its behaviours on.
        List<Behaviour> toEnable = Instance.groups[group];
        if (Instance.switchedOff.ContainsKey(group))
        {
            toEnable = Instance.switchedOff[group];
            Instance.switchedOff[group] = new List<Behaviour>();
        }
        foreach (Behaviour behaviour in toEnable)
        {
            // Behaviours destroyed since they registered are skipped.
            if (behaviour != null)
            {
                behaviour.enabled = true;
            }
        }
    }
}
