// Stand-in for the game's events (not the game's code): handlers added with their owner. Handlers
// added with Add are saved with the game; those added with AddNonSaveable are not.
using System;

namespace Mafi
{
    public interface IEvent
    {
        void Add(object owner, Action handler);
        void AddNonSaveable(object owner, Action handler);
        void Remove(object owner, Action handler);
    }

    public interface IEvent<T>
    {
        void Add(object owner, Action<T> handler);
        void AddNonSaveable(object owner, Action<T> handler);
        void Remove(object owner, Action<T> handler);
    }

    public interface IEvent<T1, T2>
    {
        void Add(object owner, Action<T1, T2> handler);
        void AddNonSaveable(object owner, Action<T1, T2> handler);
        void Remove(object owner, Action<T1, T2> handler);
    }
}
