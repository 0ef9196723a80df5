// Stand-in for the game's struct list (not the game's code): a value type over an array and a
// count, so a changed copy must be stored back to be seen.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Mafi.Collections
{
    public struct LystStruct<T> : IEnumerable<T>
    {
        private T[] m_items;

        public int Count { get; private set; }

        public T this[int index] => index < Count ? m_items[index] : throw new ArgumentOutOfRangeException(nameof(index));

        public void Add(T item)
        {
            if (m_items == null || Count == m_items.Length)
                Array.Resize(ref m_items, Math.Max(4, Count * 2));
            m_items[Count++] = item;
        }

        public bool Contains(T item) => IndexOf(item) >= 0;

        public int IndexOf(T item) => m_items == null ? -1 : Array.IndexOf(m_items, item, 0, Count);

        public bool Remove(T item)
        {
            int index = IndexOf(item);
            if (index < 0)
                return false;
            var items = new T[m_items.Length];
            Array.Copy(m_items, items, index);
            Array.Copy(m_items, index + 1, items, index, Count - index - 1);
            m_items = items;
            Count--;
            return true;
        }

        public void Clear()
        {
            m_items = null;
            Count = 0;
        }

        public IEnumerator<T> GetEnumerator()
        {
            for (int i = 0; i < Count; i++)
                yield return m_items[i];
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
