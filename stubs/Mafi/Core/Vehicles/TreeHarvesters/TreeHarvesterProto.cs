// Stand-in for the game's vehicles (not the game's code): a prototype of a tree harvester.
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Vehicles.TreeHarvesters
{
    public class TreeHarvesterProto : DrivingEntityProto
    {
        public readonly Duration CuttingDuration;
        public readonly Quantity MaxTrunksLoad;

        public TreeHarvesterProto(ID id, Str strings, FuelTankProto fuelTankProto = null) : base(id, strings, fuelTankProto) { }

        public TreeHarvesterProto(ID id, Str strings, EntityCosts costs, Duration durationToBuild, Duration cuttingDuration, Quantity maxTrunksLoad,
            Option<FuelTankProto> fuelTank)
            : base(id, strings, costs, durationToBuild, fuelTank)
        {
            CuttingDuration = cuttingDuration;
            MaxTrunksLoad = maxTrunksLoad;
        }
    }
}
