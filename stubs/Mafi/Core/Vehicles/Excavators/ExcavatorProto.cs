// Stand-in for the game's prototypes (not the game's code): an excavator.
using Mafi.Core.Entities.Dynamic;

namespace Mafi.Core.Vehicles.Excavators
{
    public class ExcavatorProto : DrivingEntityProto
    {
        public ExcavatorProto(ID id, Str strings, FuelTankProto fuelTankProto = null) : base(id, strings, fuelTankProto) { }
    }
}
