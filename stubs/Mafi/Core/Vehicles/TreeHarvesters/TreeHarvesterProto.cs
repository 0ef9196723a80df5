// Stand-in for the game's prototypes (not the game's code): a tree harvester.
using Mafi.Core.Entities.Dynamic;

namespace Mafi.Core.Vehicles.TreeHarvesters
{
    public class TreeHarvesterProto : DrivingEntityProto
    {
        public TreeHarvesterProto(ID id, Str strings, FuelTankProto fuelTankProto = null) : base(id, strings, fuelTankProto) { }
    }
}
