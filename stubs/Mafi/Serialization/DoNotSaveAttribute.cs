// Stand-in for the game's serialization (not the game's code): a field the generated serializer skips.
using System;

namespace Mafi.Serialization
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class DoNotSaveAttribute : Attribute
    {
        public DoNotSaveAttribute(int sinceVersion = 0, string reason = null) { }
    }
}
