/*
 * Acts as a global publish/subscribe hub keyed by the Events enum, with one UnityEvent per key
 * collecting parameterless listeners. On first access, Instance finds the scene's EventManager and
 * creates its dictionary, and Awake keeps that object alive across scene loads. StartListening
 * creates a key's UnityEvent on the first subscription. StopListening and Trigger ignore keys that
 * have no entry. All three return silently when no EventManager exists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class EventManager : MonoBehaviour
{
    private Dictionary<Events, UnityEvent> eventDictionary;

    private static EventManager eventManager;

    public static EventManager Instance
    {
        get
        {
            // Unity's overloaded bool test treats a destroyed component as false, so a destroyed
            // instance is searched for again.
            if (!eventManager)
            {
                eventManager = FindObjectOfType(typeof(EventManager)) as EventManager;

                if (eventManager)
                {
                    eventManager.Init();
                }
            }

            return eventManager;
        }
    }

    void Init()
    {
        // Keeps an existing dictionary, so calling Init again does not drop subscriptions.
        if (eventDictionary == null)
        {
            eventDictionary = new Dictionary<Events, UnityEvent>();
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public static void StartListening(Events eventName, UnityAction listener)
    {
        if (Instance == null)
        {  
            return;
        }

        UnityEvent thisEvent = null;
        if (Instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.AddListener(listener);
        } 
        else
        {
            // This is the first subscriber for this key, so its UnityEvent is created and stored.
            thisEvent = new UnityEvent();
            thisEvent.AddListener(listener);
            Instance.eventDictionary.Add(eventName, thisEvent);
        }        
    }

    public static void StopListening(Events eventName, UnityAction listener)
    {
        if (Instance == null)
        {
            return;
        }

        UnityEvent thisEvent = null;
        if (Instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.RemoveListener(listener);
        }
    }

    public static void Trigger(Events eventName)
    {
        if (Instance == null)
        {
            return;
        }

        UnityEvent thisEvent = null;
        if (Instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            // Runs every listener currently added for this key.
            thisEvent.Invoke();
        }
    }
}
