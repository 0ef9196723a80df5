// Stand-in for the game's fuel stations (not the game's code): a station that refuels vehicles
// with one fuel; holds what it was given.
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Buildings.FuelStations
{
    public class FuelStationProto : StaticEntityProto
    {
        public readonly ProductProto FuelProduct;
        public readonly Quantity Capacity;
        public readonly int TrucksCount;

        public FuelStationProto(ID id, Str strings, EntityLayout layout, EntityCosts costs, ProductProto fuelProduct, Quantity capacity, int trucksCount, Gfx graphics)
            : base(id, strings, layout, costs, graphics)
        {
            FuelProduct = fuelProduct;
            Capacity = capacity;
            TrucksCount = trucksCount;
        }
    }
}
