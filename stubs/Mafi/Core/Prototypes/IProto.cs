// Stand-in for the game's prototypes (not the game's code): a proto holds what it was given.
using System;

namespace Mafi.Core.Prototypes
{
    public interface IProto
    {
        Proto.ID Id { get; }
    }
}
