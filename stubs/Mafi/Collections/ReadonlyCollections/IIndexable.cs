// Stand-in for the game's collections (not the game's code): a list read by index.
using System.Collections.Generic;

namespace Mafi.Collections.ReadonlyCollections
{
    public interface IIndexable<out T> : IReadOnlyList<T>
    {
    }
}
