// Stand-in for the game's collections (not the game's code): plain wrappers over .NET's own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Mafi.Collections
{
    public class Dict<TKey, TValue> : Dictionary<TKey, TValue>
    {
        public Dict() { }
        public Dict(int capacity) : base(capacity) { }

        public bool IsEmpty => Count == 0;
        public bool IsNotEmpty => Count != 0;
        public Dict(IDictionary<TKey, TValue> items) : base(items) { }
    }
}
