// Stand-in for the game's power grid (not the game's code): an entity that gives power.
using Mafi.Core.Entities;

namespace Mafi.Core.Factory.ElectricPower
{
    public interface IElectricityGeneratingEntity : IEntity
    {
        Electricity MaxGenerationCapacity { get; }
    }
}
