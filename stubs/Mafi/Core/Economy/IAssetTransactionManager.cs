// Stand-in for the game's economy (not the game's code): where products taken out of entities go.
namespace Mafi.Core.Economy
{
    public interface IAssetTransactionManager
    {
        void StoreClearedProduct(ProductQuantity pq);
        void StoreProduct(ProductQuantity pq);
        void ClearAndDestroyBuffer(Mafi.Core.Products.ProductBuffer buffer);
    }
}
