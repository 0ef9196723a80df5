// Stand-in for the game's product helpers (not the game's code): a product with a quantity.
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace Mafi.Core
{
    public static class ProductQuantityExtensions
    {
        public static ProductQuantity WithQuantity(this ProductProto product, int quantity) => new ProductQuantity(product, new Quantity(quantity));

        public static ProductQuantity WithQuantity(this ProductProto product, Quantity quantity) => new ProductQuantity(product, quantity);

        public static ProductQuantity Of(this int quantity, ProductProto product) => new ProductQuantity(product, new Quantity(quantity));

        /// <summary>The quantity of the product with that id, when it is registered.</summary>
        public static ProductQuantity? Of(this int quantity, ProductProto.ID productId, ProtosDb protosDb)
            => protosDb.Get<ProductProto>(productId).ValueOrNull is ProductProto product ? new ProductQuantity(product, new Quantity(quantity)) : (ProductQuantity?)null;
    }
}
