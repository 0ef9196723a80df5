// Stand-in for the game's dependency resolver (not the game's code): one instance per type,
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Mafi
{
    /// <summary>Every registered instance of T, handed to a constructor.</summary>
    public class AllImplementationsOf<T> where T : class
    {
        public readonly Mafi.Collections.ImmutableCollections.ImmutableArray<T> Implementations;

        public AllImplementationsOf(T[] implementations)
        {
            Implementations = Mafi.Collections.ImmutableCollections.ImmutableArray.Create(implementations);
        }
    }
}
