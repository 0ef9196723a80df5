// Stand-in for the game's products (not the game's code): provides buffers of products that exist
// only as numbers, such as a queue of built ships.
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities;

namespace Mafi.Core.Products
{
    public interface IVirtualBufferProvider
    {
        ImmutableArray<ProductProto> ProvidedProducts { get; }

        Option<IProductBuffer> GetBuffer(ProductProto product, Option<IEntity> entity);
    }
}
