// Stand-in for the game's basic types (not the game's code): options, logging and dependency attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace Mafi
{
    public static class CollectionsExtensions
    {
        public static Mafi.Collections.Lyst<T> ToLyst<T>(this IEnumerable<T> items) => new Mafi.Collections.Lyst<T>(items);

        /// <summary>A new list of the items, with room for at least capacity of them.</summary>
        public static Mafi.Collections.Lyst<T> ToLyst<T>(this IEnumerable<T> items, int capacity)
        {
            var lyst = new Mafi.Collections.Lyst<T>(capacity);
            lyst.AddRange(items);
            return lyst;
        }

        public static Mafi.Collections.Set<T> ToSet<T>(this IEnumerable<T> items, bool ignoreDuplicates) => new Mafi.Collections.Set<T>(items);

        public static Mafi.Collections.Dict<TKey, TValue> ToDict<TKey, TValue>(this IDictionary<TKey, TValue> items) => new Mafi.Collections.Dict<TKey, TValue>(items);

        public static bool IsNotEmpty<T>(this IReadOnlyCollection<T> items) => items.Count != 0;

        public static bool IsEmpty<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> items) => items.Count == 0;
    }
}
