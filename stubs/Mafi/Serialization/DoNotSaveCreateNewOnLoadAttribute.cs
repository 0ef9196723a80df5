// Stand-in for the game's serialization (not the game's code): a field the generated serializer
// skips and fills with a new instance of its type on load.
using System;

namespace Mafi.Serialization
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class DoNotSaveCreateNewOnLoadAttribute : Attribute
    {
        public readonly string Initializer;

        public DoNotSaveCreateNewOnLoadAttribute(string initializer) { Initializer = initializer; }
    }
}
