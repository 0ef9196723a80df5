// Stand-in for the game's vehicles (not the game's code): a prototype of a truck.
using Mafi.Core.Entities.Dynamic;

namespace Mafi.Core.Vehicles.Trucks
{
    public class TruckProto : DrivingEntityProto
    {
        public TruckProto(ID id, Str strings, FuelTankProto fuelTankProto = null) : base(id, strings, fuelTankProto) { }
    }
}
