// Stand-in for the game's product buffer interface (not the game's code).
using Mafi.Core.Products;

namespace Mafi.Core
{
    public interface IProductBuffer
    {
        ProductProto Product { get; }
        Quantity Quantity { get; }
        Quantity Capacity { get; }
        Quantity RemoveAsMuchAs(Quantity quantity);
        Quantity StoreAsMuchAs(Quantity quantity);
    }
}
