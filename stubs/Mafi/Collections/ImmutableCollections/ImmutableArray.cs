// Stand-in for the game's collections (not the game's code): plain wrappers over .NET's own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Mafi.Collections.ImmutableCollections
{
    public readonly struct ImmutableArray<T> : IEnumerable<T>
    {
        public static readonly ImmutableArray<T> Empty = new ImmutableArray<T>(Array.Empty<T>());
        private readonly T[] m_items;

        internal ImmutableArray(T[] items) { m_items = items; }

        private T[] Items => m_items ?? Array.Empty<T>();
        public bool IsValid => m_items != null;
        public bool IsNotValid => m_items == null;
        public int Length => Items.Length;
        public bool IsEmpty => Items.Length == 0;
        public bool IsNotEmpty => Items.Length != 0;
        public T this[int index] => Items[index];

        public ImmutableArray<T> Add(T item) => new ImmutableArray<T>(Items.Append(item).ToArray());
        public bool Contains(T item) => Items.Contains(item);
        public bool Any(Func<T, bool> predicate) => Items.Any(predicate);
        public ImmutableArray<TOut> Map<TOut>(Func<T, TOut> map) => new ImmutableArray<TOut>(Items.Select(map).ToArray());
        public ImmutableArray<TOut> Map<TOut>(Func<T, int, TOut> map) => new ImmutableArray<TOut>(Items.Select(map).ToArray());
        public ImmutableArray<T> Filter(Func<T, bool> predicate) => new ImmutableArray<T>(Items.Where(predicate).ToArray());
        public ImmutableArray<T> Concat(ImmutableArray<T> other) => new ImmutableArray<T>(Items.Concat(other.Items).ToArray());
        public ImmutableArray<TOut> As<TOut>() where TOut : class => new ImmutableArray<TOut>(Items.Cast<TOut>().ToArray());
        public static implicit operator ImmutableArray<T>(ImmutableArray.EmptyArray empty) => Empty;

        /// <summary>The same array (not equal items).</summary>
        public static bool operator ==(ImmutableArray<T> a, ImmutableArray<T> b) => a.m_items == b.m_items;
        public static bool operator !=(ImmutableArray<T> a, ImmutableArray<T> b) => a.m_items != b.m_items;
        public override bool Equals(object obj) => obj is ImmutableArray<T> other && this == other;
        public override int GetHashCode() => m_items?.GetHashCode() ?? 0;

        public T First => Items[0];
        public T Last => Items[Items.Length - 1];

        public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)Items).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public override string ToString() => "[" + string.Join(", ", Items.Select(x => x?.ToString())) + "]";

        public static void Serialize(ImmutableArray<T> value, Mafi.Serialization.BlobWriter writer) => writer.WriteGeneric(value);
        public static ImmutableArray<T> Deserialize(Mafi.Serialization.BlobReader reader) => reader.ReadGenericAs<ImmutableArray<T>>();
    }

    public static class ImmutableArray
    {
        /// <summary>An empty array of any item type.</summary>
        public static EmptyArray Empty => default;

        public readonly struct EmptyArray
        {
        }

        public static ImmutableArray<T> Create<T>(params T[] items) => new ImmutableArray<T>((T[])items.Clone());
        public static ImmutableArray<T> ToImmutableArray<T>(this IEnumerable<T> items) => new ImmutableArray<T>(items.ToArray());
        public static ImmutableArray<TOut> ToImmutableArray<T, TOut>(this IEnumerable<T> items, Func<T, TOut> map) => new ImmutableArray<TOut>(items.Select(map).ToArray());
    }
}
