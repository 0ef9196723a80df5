// Stand-in for the game's short product ids (not the game's code): each product gets the next index.
using System.Collections.Generic;

namespace Mafi.Core.Products
{
    public class ProductsSlimIdManager
    {
        private readonly List<ProductProto> m_products = new List<ProductProto> { null };

        public ProductSlimId GetSlimId(ProductProto product)
        {
            int index = m_products.IndexOf(product);
            if (index < 0)
            {
                index = m_products.Count;
                m_products.Add(product);
            }
            return new ProductSlimId(index);
        }

        public ProductProto GetProduct(ProductSlimId id) => m_products[id.Value];
    }
}
