// Stand-in for the game's collections (not the game's code): a queue that can also be read and
// shortened at its back, kept in a list.
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Mafi.Serialization;

namespace Mafi.Collections
{
    public class Queueue<T> : IEnumerable<T>
    {
        private readonly List<T> m_items;

        public Queueue() { m_items = new List<T>(); }
        public Queueue(int capacity) { m_items = new List<T>(capacity); }

        public int Count => m_items.Count;
        public bool IsEmpty => m_items.Count == 0;
        public bool IsNotEmpty => m_items.Count != 0;
        public T Last => m_items[m_items.Count - 1];

        public void Enqueue(T item) => m_items.Add(item);

        public T Dequeue()
        {
            T first = m_items[0];
            m_items.RemoveAt(0);
            return first;
        }

        public T Peek() => m_items[0];

        public T PopLast()
        {
            T last = Last;
            m_items.RemoveAt(m_items.Count - 1);
            return last;
        }

        /// <summary>The first item, to be changed in place.</summary>
        public ref T GetRefFirst() => ref CollectionsMarshal.AsSpan(m_items)[0];

        public void Clear() => m_items.Clear();

        public Enumerator GetEnumerator() => new Enumerator(m_items.GetEnumerator());
        IEnumerator<T> IEnumerable<T>.GetEnumerator() => GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public static void Serialize(Queueue<T> value, BlobWriter writer) => writer.WriteGeneric(value);
        public static Queueue<T> Deserialize(BlobReader reader) => reader.ReadGenericAs<Queueue<T>>();

        public struct Enumerator : IEnumerator<T>
        {
            private List<T>.Enumerator m_inner;

            internal Enumerator(List<T>.Enumerator inner) { m_inner = inner; }

            public T Current => m_inner.Current;
            object IEnumerator.Current => Current;
            public bool MoveNext() => m_inner.MoveNext();
            public void Reset() => ((IEnumerator)m_inner).Reset();
            public void Dispose() => m_inner.Dispose();
        }
    }
}
