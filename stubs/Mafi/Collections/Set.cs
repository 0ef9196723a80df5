// Stand-in for the game's collections (not the game's code): plain wrappers over .NET's own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Mafi.Collections
{
    public class Set<T> : HashSet<T>
    {
        public Set() { }

        public bool IsEmpty => Count == 0;
        public bool IsNotEmpty => Count != 0;
        public Set(IEnumerable<T> items) : base(items) { }
    }
}
