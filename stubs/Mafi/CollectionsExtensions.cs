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
    }
}
