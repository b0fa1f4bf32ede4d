/*
 * Keeps one combined delegate per event id in a static map that RegisterEvent adds to,
 * UnRegisterEvent removes from and Dispose empties.
 */
using System.Collections.Generic;

namespace EventManager
{
    public enum EventID
    {
        SHOW_LOGIN_BTN,
    }

    /// <summary>The values an event carries.</summary>
    public class EventMultiArgs
    {
    }

    public delegate void EventCallback(EventMultiArgs args);

    /// <summary>The game's events: handlers register by event id.</summary>
    public class EventSystem
    {
        private static Dictionary<EventID, EventCallback> _handlers = new Dictionary<EventID, EventCallback>();

        public static void RegisterEvent(EventID id, EventCallback callback)
        {
            EventCallback handlers;
            _handlers.TryGetValue(id, out handlers);
            // Adding to a missing entry's null gives the callback alone; registering the same
            // callback twice makes it run twice.
            _handlers[id] = handlers + callback;
        }

        public static void UnRegisterEvent(EventID id, EventCallback callback)
        {
            EventCallback handlers;
            // Removing the last handler leaves the id mapped to null.
            if (_handlers.TryGetValue(id, out handlers))
                _handlers[id] = handlers - callback;
        }

        public static void Dispose()
        {
            _handlers.Clear();
        }
    }
}
