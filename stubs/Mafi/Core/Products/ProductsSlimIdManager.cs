// Stand-in for the game's short product ids (not the game's code): each product gets the next index.
using System.Collections.Generic;

namespace Mafi.Core.Products
{
    public class ProductsSlimIdManager
    {
        private readonly List<ProductProto> m_products = new List<ProductProto> { null };

        public ProductProto GetProduct(ProductSlimId id) => m_products[id.Value];
    }
}
