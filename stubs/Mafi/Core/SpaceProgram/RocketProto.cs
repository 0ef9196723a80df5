// Stand-in for the game's rockets (not the game's code): a rocket that carries cargo to space;
// holds what it was given.
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace Mafi.Core.SpaceProgram
{
    public class RocketProto : DynamicEntityProto
    {
        public readonly EntityCosts Costs;
        public readonly ProductQuantity Fuel;
        public readonly Quantity CargoCapacity;

        public RocketProto(ID id, Str strings, EntityCosts costs, ProductQuantity fuel, Quantity cargoCapacity) : base(id, strings)
        {
            Costs = costs;
            Fuel = fuel;
            CargoCapacity = cargoCapacity;
        }
    }
}
