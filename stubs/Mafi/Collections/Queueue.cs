// Stand-in for the game's queue (not the game's code): a plain wrapper over .NET's own.
using System.Collections.Generic;

namespace Mafi.Collections
{
    public class Queueue<T> : Queue<T>
    {
        public Queueue() { }
        public Queueue(int capacity) : base(capacity) { }
    }
}
