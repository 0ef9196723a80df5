// Stand-in for the engine's UI element (not the engine's code): nothing is laid out; every element is
// taken as 100 units wide and 20 high, placed at the origin. It keeps the event handlers registered
// on it and which pointers it captured, so the host can send it pointer events.
using System;
using System.Collections.Generic;

namespace UnityEngine.UIElements
{
    public class VisualElement
    {
        public const float STAND_IN_WIDTH = 100f;

        private readonly Dictionary<Type, List<Delegate>> m_callbacks = new Dictionary<Type, List<Delegate>>();
        internal readonly HashSet<int> CapturedPointers = new HashSet<int>();

        public Rect worldBound => new Rect(0, 0, STAND_IN_WIDTH, 20f);

        public Vector2 WorldToLocal(Vector2 world) => world;

        public void RegisterCallback<TEventType>(EventCallback<TEventType> callback)
        {
            if (!m_callbacks.TryGetValue(typeof(TEventType), out List<Delegate> list))
                m_callbacks[typeof(TEventType)] = list = new List<Delegate>();
            list.Add(callback);
        }

        public bool HasCallbacks<TEventType>() => m_callbacks.ContainsKey(typeof(TEventType));

        /// <summary>Runs the handlers registered for the event's type.</summary>
        public void SendEvent<TEventType>(TEventType evt)
        {
            if (m_callbacks.TryGetValue(typeof(TEventType), out List<Delegate> list))
                foreach (EventCallback<TEventType> callback in list.ToArray())
                    callback(evt);
        }
    }
}
