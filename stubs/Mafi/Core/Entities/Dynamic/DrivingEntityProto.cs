// Stand-in for the game's prototypes (not the game's code): a vehicle that drives.
using Mafi.Core.Prototypes;

namespace Mafi.Core.Entities.Dynamic
{
    public class DrivingEntityProto : DynamicGroundEntityProto
    {
        public readonly Option<FuelTankProto> FuelTankProto;

        public DrivingEntityProto(ID id, Str strings, FuelTankProto fuelTankProto = null) : base(id, strings)
        {
            FuelTankProto = fuelTankProto;
        }

        public DrivingEntityProto(ID id, Str strings, EntityCosts costs, Duration durationToBuild, Option<FuelTankProto> fuelTankProto)
            : base(id, strings, costs, durationToBuild)
        {
            FuelTankProto = fuelTankProto;
        }
    }
}
