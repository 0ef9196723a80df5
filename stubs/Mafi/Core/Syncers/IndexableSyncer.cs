// Stand-in for the game (not the game's code): an observer of a list; its action gets a copy of the
// items whenever one of them changed.
using System;
using System.Collections.Generic;
using System.Linq;
using Mafi.Collections;
using Mafi.Collections.ReadonlyCollections;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Core.Syncers
{
    public sealed class IndexableSyncer<T> : SyncerBase
    {
        public IndexableSyncer(UiComponent owner, Func<IIndexable<T>> getter) : base(owner, new Func<object>[] { () => new Snapshot(getter()) }) { }

        public IndexableSyncer<T> Do(Action<Lyst<T>> action)
        {
            Register(v => action(new Lyst<T>(((Snapshot)v[0]).Items)));
            return this;
        }

        public IndexableSyncer<T> DoOnSync(Action<Lyst<T>> action) => Do(action);

        /// <summary>Observes one more value besides the items.</summary>
        public IndexableSyncer<T, T2> Observe<T2>(Func<T2> getter) => new IndexableSyncer<T, T2>(Owner, With(() => getter()));

        /// <summary>The items at one sync, equal to another when they hold the same items in the same order.</summary>
        internal sealed class Snapshot
        {
            public readonly T[] Items;

            public Snapshot(IEnumerable<T> items) { Items = items.ToArray(); }

            public override bool Equals(object obj) => obj is Snapshot other && Items.SequenceEqual(other.Items);

            public override int GetHashCode() => Items.Length;
        }
    }

    public sealed class IndexableSyncer<T, T2> : SyncerBase
    {
        public IndexableSyncer(UiComponent owner, Func<object>[] getters) : base(owner, getters) { }

        public IndexableSyncer<T, T2> Do(Action<Lyst<T>, T2> action)
        {
            Register(v => action(new Lyst<T>(((IndexableSyncer<T>.Snapshot)v[0]).Items), (T2)v[1]));
            return this;
        }

        public IndexableSyncer<T, T2> DoOnSync(Action<Lyst<T>, T2> action) => Do(action);
    }
}
