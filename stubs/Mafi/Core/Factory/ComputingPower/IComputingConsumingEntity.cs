// Stand-in for the game's interface of entities that use computing (not the game's code).
using Mafi.Core.Entities;

namespace Mafi.Core.Factory.ComputingPower
{
    public interface IComputingConsumingEntity : IEntity
    {
        Computing ComputingRequired { get; }
    }
}
