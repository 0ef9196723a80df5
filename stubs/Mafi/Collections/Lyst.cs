// Stand-in for the game's collections (not the game's code): plain wrappers over .NET's own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Mafi.Collections
{
    public class Lyst<T> : List<T>, Mafi.Collections.ReadonlyCollections.IIndexable<T>
    {
        public Lyst() { }
        public Lyst(IEnumerable<T> items) : base(items) { }
        public Lyst(int capacity) : base(capacity) { }

        public bool IsEmpty => Count == 0;

        public Mafi.Collections.ImmutableCollections.ImmutableArray<T> ToImmutableArray()
            => Mafi.Collections.ImmutableCollections.ImmutableArray.Create(ToArray());

        /// <summary>Empties the list and returns it, to be filled again.</summary>
        public Lyst<T> ClearAndReturn()
        {
            Clear();
            return this;
        }

        public bool IsNotEmpty => Count != 0;

        /// <summary>The array that holds the items (its first Count entries).</summary>
        public T[] GetBackingArray() => (T[])typeof(List<T>).GetField("_items", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(this);
        public T First => this[0];
        public T Last => this[Count - 1];

        public T PopLast()
        {
            T last = this[Count - 1];
            RemoveAt(Count - 1);
            return last;
        }

        public void AddRepeated(T item, int count)
        {
            for (int i = 0; i < count; i++)
                Add(item);
        }
    }
}
