// Stand-in for the game's prototypes (not the game's code): the fuel a vehicle burns.
using Mafi.Core.Products;

namespace Mafi.Core.Entities.Dynamic
{
    public class FuelTankProto
    {
        public readonly ProductProto Product;

        public FuelTankProto(ProductProto product)
        {
            Product = product;
        }
    }
}
