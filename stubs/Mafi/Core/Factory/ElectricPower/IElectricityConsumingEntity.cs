// Stand-in for the game's power grid (not the game's code): an entity that uses power.
using Mafi.Core.Entities;

namespace Mafi.Core.Factory.ElectricPower
{
    public interface IElectricityConsumingEntity : IEntity
    {
        Electricity PowerRequired { get; }
    }
}
