// Stand-in for the game's frame events (not the game's code): the handlers registered, run when the
// host renders a frame.
using System;
using System.Collections.Generic;

namespace Mafi.Core.GameLoop
{
    public class GameLoopEvent<T>
    {
        private readonly List<Action<T>> m_handlers = new List<Action<T>>();

        public void AddNonSaveable(object owner, Action<T> handler) => m_handlers.Add(handler);

        public void Invoke(T arg)
        {
            foreach (Action<T> handler in m_handlers.ToArray())
                handler(arg);
        }
    }
}
