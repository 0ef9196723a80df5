// Stand-in for the game's mod interfaces (not the game's code): a proto that cannot be built.
using System;

namespace Mafi.Core.Mods
{
    public class ProtoBuilderException : Exception
    {
        public ProtoBuilderException(string message) : base(message) { }
    }
}
