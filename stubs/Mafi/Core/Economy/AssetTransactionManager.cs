// Stand-in for the game's economy (not the game's code): keeps the products cleared out of entities; the
// Tweaks window is handed it.
using Mafi.Collections;
using Mafi.Serialization;

namespace Mafi.Core.Economy
{
    [GenerateSerializer]
    public class AssetTransactionManager : IAssetTransactionManager
    {
        public readonly Lyst<ProductQuantity> ClearedProducts = new Lyst<ProductQuantity>();

        public void StoreClearedProduct(ProductQuantity pq)
        {
            if (pq.IsNotEmpty)
                ClearedProducts.Add(pq);
        }

        public void StoreProduct(ProductQuantity pq) => StoreClearedProduct(pq);

        public void ClearAndDestroyBuffer(Mafi.Core.Products.ProductBuffer buffer)
            => StoreClearedProduct(new ProductQuantity(buffer.Product, buffer.Clear()));
    }
}
