// Stand-in for the game's output buffer that trucks empty into global storage (not the game's code):
// a product buffer that knows its owner and its priority.
using Mafi.Core.Entities;

namespace Mafi.Core.Products
{
    public class GlobalOutputBuffer : ProductBuffer
    {
        public readonly int Priority;
        public readonly IEntity Entity;

        public GlobalOutputBuffer(Quantity capacity, ProductProto product, IProductsManager productsManager, int priority, IEntity entity)
            : base(capacity, product)
        {
            Priority = priority;
            Entity = entity;
        }
    }
}
