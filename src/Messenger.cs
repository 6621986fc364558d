/*
 * All listeners live in one static dictionary keyed by event name and shared by every caller.
 * AddListener folds a handler into that name's multicast Action. RemoveListener takes it out and
 * drops the key once none remain. DispatchEvent runs the handlers in the order they were added.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Static event hub: handlers are kept per event name and called by DispatchEvent.
/// </summary>
public class Messenger
{
    private static Dictionary<string, Action> m_events = new Dictionary<string, Action>();

    public static void AddListener(string eventType, Action handler)
    {
        Action handlers;
        // For a new name TryGetValue leaves handlers null, and null + handler is just handler, so
        // the first listener needs no special case; adding the same handler twice makes it run
        // twice per dispatch.
        m_events.TryGetValue(eventType, out handlers);
        m_events[eventType] = handlers + handler;
    }

    public static void RemoveListener(string eventType, Action handler)
    {
        Action handlers;
        if (m_events.TryGetValue(eventType, out handlers))
        {
            handlers -= handler;
            if (handlers == null)
            {
                m_events.Remove(eventType);
            }
            else
            {
                m_events[eventType] = handlers;
            }
        }
    }

    public static void DispatchEvent(string eventType)
    {
        Action handlers;
        if (m_events.TryGetValue(eventType, out handlers))
        {
            handlers();
        }
    }
}
