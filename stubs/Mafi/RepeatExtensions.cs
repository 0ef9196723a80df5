// Stand-in for the game's helpers (not the game's code): an item repeated.
using System.Collections.Generic;
using System.Linq;

namespace Mafi
{
    public static class RepeatExtensions
    {
        public static IEnumerable<T> Repeat<T>(this T item, int count) => Enumerable.Repeat(item, count);
    }
}
