// Stand-in for the game's product moving on a conveyor (not the game's code).
using Mafi.Core.Products;

namespace Mafi.Core.Factory.Transports
{
    public struct TransportedProductMutable
    {
        public ProductSlimId SlimId;
        public Quantity Quantity;

        public TransportedProductMutable(ProductSlimId slimId, Quantity quantity)
        {
            SlimId = slimId;
            Quantity = quantity;
        }
    }
}
