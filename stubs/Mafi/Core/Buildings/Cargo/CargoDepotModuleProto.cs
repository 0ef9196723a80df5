// Stand-in for the game's cargo depots (not the game's code): a module that stores one kind of
// product for a cargo depot; holds what it was given.
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Buildings.Cargo
{
    public class CargoDepotModuleProto : StaticEntityProto
    {
        public readonly ProductType ProductType;
        public readonly Quantity Capacity;
        public readonly PartialQuantity MaxTransferPerTick;

        public CargoDepotModuleProto(ID id, Str strings, EntityLayout layout, EntityCosts costs, ProductType productType, Quantity capacity,
            PartialQuantity maxTransferPerTick, Gfx graphics)
            : base(id, strings, layout, costs, graphics)
        {
            ProductType = productType;
            Capacity = capacity;
            MaxTransferPerTick = maxTransferPerTick;
        }
    }
}
