// Stand-in for the game's products statistics (not the game's code).
namespace Mafi.Core.Products
{
    public interface IProductsManager
    {
        void ProductCreated(ProductProto product, Quantity quantity, CreateReason reason);
        void ProductDestroyed(ProductProto product, Quantity quantity, DestroyReason reason);
    }
}
