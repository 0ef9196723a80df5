// Stand-in for the game's helpers (not the game's code): makes pairs.
using System.Collections.Generic;

namespace Mafi
{
    public static class Make
    {
        public static KeyValuePair<TKey, TValue> Kvp<TKey, TValue>(TKey key, TValue value) => new KeyValuePair<TKey, TValue>(key, value);
    }
}
