using Mafi.Core.Products;

namespace COIExtended.Base.Products
{
    /// <summary>
    /// Products that Core's recipes name by this class rather than through Ids. They are registered
    /// with Core's other products by RegisterAllProducts.
    /// </summary>
    public static class ExtraProducts
    {
        public static readonly ProductProto.ID Olefins = new ProductProto.ID("Product_Olefins");
    }
}
