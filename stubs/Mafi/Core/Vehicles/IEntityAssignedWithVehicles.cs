// Stand-in for the game's vehicles (not the game's code): a building that vehicles are assigned to.
using System.Collections.Generic;
using Mafi.Core.Entities;

namespace Mafi.Core.Vehicles
{
    public interface IEntityAssignedWithVehicles : IEntity
    {
        IReadOnlyCollection<Vehicle> AllVehicles { get; }
        ulong ZoneMask { get; }
        Tile2f Position2f { get; }
    }
}
