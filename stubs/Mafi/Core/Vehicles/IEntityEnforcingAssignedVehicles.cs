// Stand-in for the game's vehicles (not the game's code): an entity that may take only its assigned vehicles.
using Mafi.Core.Entities;

namespace Mafi.Core.Vehicles
{
    public interface IEntityEnforcingAssignedVehicles : IEntity
    {
        bool AreOnlyAssignedVehiclesAllowed { get; }
    }
}
