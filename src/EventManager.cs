using System;
using System.Collections.Generic;

/// <summary>
/// A static hub of named events whose listeners take one object, the payload (null if none is given).
/// </summary>
public static class EventManager
{
    private static readonly Dictionary<string, Action<object>> events = new();

    public static void StartListening(string eventName, Action<object> listener)
    {
        events[eventName] = events.GetValueOrDefault(eventName) + listener;
    }

    public static void StopListening(string eventName, Action<object> listener)
    {
        events[eventName] = events.GetValueOrDefault(eventName) - listener;
    }

    public static void TriggerEvent(string eventName, object payload = null)
    {
        events.GetValueOrDefault(eventName)?.Invoke(payload);
    }
}
