// Stand-in for the game's events (not the game's code): calls its handlers in the order added.
using System;
using System.Collections.Generic;
using System.Linq;
using Mafi.Serialization;

namespace Mafi
{
    public abstract class EventBase<TAction> where TAction : Delegate
    {
        private readonly List<TAction> m_handlers = new List<TAction>();
        [DoNotSaveCreateNewOnLoad("new List<TAction>()")]
        private readonly List<TAction> m_nonSaveable = new List<TAction>();

        public void Add(object owner, TAction handler) => m_handlers.Add(handler);
        public void AddNonSaveable(object owner, TAction handler) => m_nonSaveable.Add(handler);

        public void Remove(object owner, TAction handler)
        {
            m_handlers.Remove(handler);
            m_nonSaveable.Remove(handler);
        }

        protected TAction[] Handlers => m_handlers.Concat(m_nonSaveable).ToArray();
    }

    public class Event : EventBase<Action>, IEvent
    {
        public void Invoke()
        {
            foreach (Action handler in Handlers)
                handler();
        }
    }

    public class Event<T> : EventBase<Action<T>>, IEvent<T>
    {
        public void Invoke(T arg)
        {
            foreach (Action<T> handler in Handlers)
                handler(arg);
        }
    }

    public class Event<T1, T2> : EventBase<Action<T1, T2>>, IEvent<T1, T2>
    {
        public void Invoke(T1 arg1, T2 arg2)
        {
            foreach (Action<T1, T2> handler in Handlers)
                handler(arg1, arg2);
        }
    }
}
