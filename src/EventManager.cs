/*
 * Routes parameterless game events to callbacks, keyed by each GameEvent's integer value.
 * Listeners join with RegisterListener and leave with UnregisterListener, and SendEvent calls an
 * event's listeners in registration order. Event data is not passed to the callbacks: senders fill
 * eventData before sending, and listeners read it from there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventManager : Singleton<EventManager>
{
    internal GlobalEventData eventData;
    public delegate void EventDelegate();
    /// <summary>
    /// The dict.
    /// <EventID,List<listener>>
    /// </summary>
    Dictionary<int, List<EventDelegate>> dict = new Dictionary<int, List<EventDelegate>>();
    void Awake()
    {
        // Gives every event below GameEvent.EventCount an empty list up front; any other value
        // gets its list on first registration.
        for (int i = 0, count = (int)GameEvent.EventCount; i < count; ++i)
        {
            dict[i] = new List<EventDelegate>(4);
        }
        eventData = new GlobalEventData();
    }
    public void RegisterListener(GameEvent e, EventDelegate listener)
    {
        List<EventDelegate> eList;
                
        if (!dict.TryGetValue((int)e, out eList))
        {
            eList = new List<EventDelegate>();
            dict[(int)e] = eList;
        }

        // A second registration of the same delegate is logged and ignored, so one event never
        // calls it twice.
        if (eList.Contains(listener))
        {
            Debug.LogError("Already registered!");
        }
        else
        {
            eList.Add(listener);
        }
    }
    public void UnregisterListener(GameEvent e, EventDelegate listener)
    {
        List<EventDelegate> listeners = null;
        if (dict.TryGetValue((int)e, out listeners))
        {
            int count = listeners.Count;
            for (int i = 0; i <count; i++)
            {
                if (listeners[i] == listener)
                {
                    listeners.RemoveAt(i);
                    break;
                }
            }
        }
    }
    public void SendEvent(GameEvent e)
    {
        List<EventDelegate> eList;
        if (dict.TryGetValue((int)e, out eList))
        {
            // Calls a copy of the list, so listeners that register or unregister during dispatch
            // don't disturb this loop.
            EventDelegate[] listeners = eList.ToArray();
            for (int i = 0, iend = listeners.Length; i < iend; ++i)
            {
                listeners[i]();
            }
        }
    }
}
