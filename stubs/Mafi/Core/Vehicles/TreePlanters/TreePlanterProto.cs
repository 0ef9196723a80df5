// Stand-in for the game's prototypes (not the game's code): a tree planter.
using Mafi.Core.Entities.Dynamic;

namespace Mafi.Core.Vehicles.TreePlanters
{
    public class TreePlanterProto : DrivingEntityProto
    {
        public TreePlanterProto(ID id, Str strings, FuelTankProto fuelTankProto = null) : base(id, strings, fuelTankProto) { }
    }
}
