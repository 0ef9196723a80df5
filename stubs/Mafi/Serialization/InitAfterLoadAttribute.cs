// Stand-in for the game's serialization (not the game's code): a method run once the whole save is read.
using System;

namespace Mafi.Serialization
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class InitAfterLoadAttribute : Attribute
    {
        public readonly InitPriority Priority;

        public InitAfterLoadAttribute(InitPriority priority) { Priority = priority; }
    }
}
