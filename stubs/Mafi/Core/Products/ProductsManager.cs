// Stand-in for the game's products statistics (not the game's code): totals created and destroyed.
using System.Collections.Generic;

namespace Mafi.Core.Products
{
    public class ProductsManager : IProductsManager
    {
        public readonly Dictionary<ProductProto, Quantity> Created = new Dictionary<ProductProto, Quantity>();
        public readonly Dictionary<ProductProto, Quantity> Destroyed = new Dictionary<ProductProto, Quantity>();

        public void ProductCreated(ProductProto product, Quantity quantity, CreateReason reason)
            => Created[product] = (Created.TryGetValue(product, out Quantity q) ? q : Quantity.Zero) + quantity;

        public void ProductDestroyed(ProductProto product, Quantity quantity, DestroyReason reason)
            => Destroyed[product] = (Destroyed.TryGetValue(product, out Quantity q) ? q : Quantity.Zero) + quantity;
    }
}
