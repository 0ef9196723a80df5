// Stand-in for the game's prototypes (not the game's code): a rocket transporter.
using Mafi.Core.Entities.Dynamic;

namespace Mafi.Core.Vehicles.RocketTransporters
{
    public class RocketTransporterProto : DrivingEntityProto
    {
        public RocketTransporterProto(ID id, Str strings, FuelTankProto fuelTankProto = null) : base(id, strings, fuelTankProto) { }
    }
}
