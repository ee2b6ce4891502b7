using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Scene-scoped message bus: send calls each handler of the message at once, in the order they subscribed.
/// </summary>
public class MessagePasser : MonoBehaviour
{
    public delegate void MessageHandler(string message, Hashtable args);

    static MessagePasser _instance;
    static MessagePasser Instance
    {
        get
        {
            if (_instance == null)
            {
                // Adding the component runs Awake at once, which sets _instance before it is returned.
                new GameObject("MessagePasser", typeof(MessagePasser));
            }
            return _instance;
        }
    }

    Dictionary<string, List<MessageHandler>> handlers;

    void Awake()
    {
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        handlers = new Dictionary<string, List<MessageHandler>>();
    }

    public static void subscribe(string message, MessageHandler handler)
    {
        if (!Instance.handlers.ContainsKey(message))
        {
            Instance.handlers[message] = new List<MessageHandler>();
        }
        Instance.handlers[message].Add(handler);
    }

    public static void unsubscribe(string message, MessageHandler handler)
    {
        if (Instance.handlers.ContainsKey(message))
        {
            Instance.handlers[message].Remove(handler);
        }
    }

    public static void send(string message, Hashtable args)
    {
        if (!Instance.handlers.ContainsKey(message))
        {
            return;
        }
        // Sent to a copy, so a handler may subscribe or unsubscribe while the message goes round.
        foreach (MessageHandler handler in Instance.handlers[message].ToArray())
        {
            handler(message, args);
        }
    }
}
