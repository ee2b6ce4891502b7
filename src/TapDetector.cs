using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene-scoped: offers each new touch to the tap handlers from the highest priority down until one takes it.
/// </summary>
public class TapDetector : MonoBehaviour
{
    public delegate bool TapHandler(Vector2 location);

    class Subscriber
    {
        public TapHandler handler;
        public int priority;
    }

    static TapDetector _instance;
    static TapDetector Instance
    {
        get
        {
            if (_instance == null)
            {
                new GameObject("TapDetector", typeof(TapDetector));
            }
            return _instance;
        }
    }

    List<Subscriber> subscribers;

    void Awake()
    {
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        subscribers = new List<Subscriber>();
    }

    public static void Subscribe(TapHandler handler, int priority)
    {
        Subscriber subscriber = new Subscriber();
        subscriber.handler = handler;
        subscriber.priority = priority;
        // Kept in priority order; equal priorities keep the order they subscribed in.
        int index = Instance.subscribers.FindIndex(s => s.priority < priority);
        Instance.subscribers.Insert(index < 0 ? Instance.subscribers.Count : index, subscriber);
    }

    void Update()
    {
        Vector2? touch = InputAbstract.getTouch(true);
        if (!touch.HasValue)
        {
            return;
        }
        // Handlers are asked whether or not their behaviour is enabled: RangedAttack counts on that before game start.
        foreach (Subscriber subscriber in subscribers.ToArray())
        {
            if (subscriber.handler(touch.Value))
            {
                break;
            }
        }
    }
}
