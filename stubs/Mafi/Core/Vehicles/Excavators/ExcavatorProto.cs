// Stand-in for the game's vehicles (not the game's code): a prototype of an excavator.
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Vehicles.Excavators
{
    public class ExcavatorProto : DrivingEntityProto
    {
        public Quantity Capacity { get; private set; }
        public Option<VehicleGroupProto> VehicleGroup { get; }

        public ExcavatorProto(ID id, Str strings, FuelTankProto fuelTankProto = null) : base(id, strings, fuelTankProto) { }

        public ExcavatorProto(ID id, Str strings, EntityCosts costs, Duration durationToBuild, Quantity capacity,
            Option<FuelTankProto> fuelTank, Option<VehicleGroupProto> vehicleGroup = default)
            : base(id, strings, costs, durationToBuild, fuelTank)
        {
            Capacity = capacity;
            VehicleGroup = vehicleGroup;
        }
    }
}
