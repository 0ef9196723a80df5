// Stand-in for the game (not the game's code): the observer chains that Observe(...) starts.
using System;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Core.Syncers
{
    public sealed class Syncer<T1> : SyncerBase
    {
        public Syncer(UiComponent owner, Func<T1> getter) : base(owner, new Func<object>[] { () => getter() }) { }

        public Syncer<T1, T2> Observe<T2>(Func<T2> getter) => new Syncer<T1, T2>(Owner, With(() => getter()));

        public Syncer<T1> Do(Action<T1> action)
        {
            Register(v => action((T1)v[0]));
            return this;
        }

        public Syncer<T1> DoOnSync(Action<T1> action) => Do(action);
    }

    public sealed class Syncer<T1, T2> : SyncerBase
    {
        internal Syncer(UiComponent owner, Func<object>[] getters) : base(owner, getters) { }

        public Syncer<T1, T2, T3> Observe<T3>(Func<T3> getter) => new Syncer<T1, T2, T3>(Owner, With(() => getter()));

        public Syncer<T1, T2> Do(Action<T1, T2> action)
        {
            Register(v => action((T1)v[0], (T2)v[1]));
            return this;
        }
    }

    public sealed class Syncer<T1, T2, T3> : SyncerBase
    {
        internal Syncer(UiComponent owner, Func<object>[] getters) : base(owner, getters) { }

        public Syncer<T1, T2, T3, T4> Observe<T4>(Func<T4> getter) => new Syncer<T1, T2, T3, T4>(Owner, With(() => getter()));

        public Syncer<T1, T2, T3> Do(Action<T1, T2, T3> action)
        {
            Register(v => action((T1)v[0], (T2)v[1], (T3)v[2]));
            return this;
        }
    }

    public sealed class Syncer<T1, T2, T3, T4> : SyncerBase
    {
        internal Syncer(UiComponent owner, Func<object>[] getters) : base(owner, getters) { }

        public Syncer<T1, T2, T3, T4, T5> Observe<T5>(Func<T5> getter) => new Syncer<T1, T2, T3, T4, T5>(Owner, With(() => getter()));

        public Syncer<T1, T2, T3, T4> Do(Action<T1, T2, T3, T4> action)
        {
            Register(v => action((T1)v[0], (T2)v[1], (T3)v[2], (T4)v[3]));
            return this;
        }
    }

    public sealed class Syncer<T1, T2, T3, T4, T5> : SyncerBase
    {
        internal Syncer(UiComponent owner, Func<object>[] getters) : base(owner, getters) { }

        public Syncer<T1, T2, T3, T4, T5> Do(Action<T1, T2, T3, T4, T5> action)
        {
            Register(v => action((T1)v[0], (T2)v[1], (T3)v[2], (T4)v[3], (T5)v[4]));
            return this;
        }
    }
}
