// Stand-in for the game's vehicles (not the game's code): the vehicle that carries rockets.
using Mafi.Core.Entities;

namespace Mafi.Core.Vehicles.RocketTransporters
{
    public class RocketTransporter : Vehicle
    {
        public RocketTransporter(EntityId id, RocketTransporterProto prototype, LogisticsZonesManager zonesManager) : base(id, prototype, zonesManager) { }
    }
}
