// Stand-in for the game's serialization (not the game's code): the stand-in's BlobWriter saves the
// fields of a class marked with this attribute when the class writes no serializer of its own.
using System;

namespace Mafi.Serialization
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = false)]
    public sealed class GenerateSerializerAttribute : Attribute
    {
        public GenerateSerializerAttribute(bool customClassDataSerialization = false, string customDefault = null, int version = 0, string comment = null) { }
    }
}
