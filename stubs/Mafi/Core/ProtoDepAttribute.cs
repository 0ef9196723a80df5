// Stand-in for the game's dependency injection (not the game's code): a constructor parameter that
// the resolver fills with the proto of that id.
using System;

namespace Mafi.Core
{
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class ProtoDepAttribute : Attribute
    {
        public readonly string ProtoId;

        public ProtoDepAttribute(string protoId) { ProtoId = protoId; }
    }
}
