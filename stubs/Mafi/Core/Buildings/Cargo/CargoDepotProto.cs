// Stand-in for the game's cargo depots (not the game's code): a depot where cargo ships dock and
// the modules that can be attached to it; holds what it was given.
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Buildings.Cargo
{
    public class CargoDepotProto : StaticEntityProto
    {
        public readonly int ModulesCount;
        public readonly Quantity ShipCapacity;

        public CargoDepotProto(ID id, Str strings, EntityLayout layout, EntityCosts costs, int modulesCount, Quantity shipCapacity, Gfx graphics)
            : base(id, strings, layout, costs, graphics)
        {
            ModulesCount = modulesCount;
            ShipCapacity = shipCapacity;
        }
    }
}
