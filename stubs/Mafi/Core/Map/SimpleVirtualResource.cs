// Stand-in for the game's virtual resources (not the game's code): a deposit of a product around a
// position, holding what it was given.
using Mafi.Core.Products;

namespace Mafi.Core.Map
{
    public class SimpleVirtualResource : IVirtualTerrainResource
    {
        public VirtualResourceProductProto Product { get; }
        public Quantity ConfiguredCapacity { get; }
        public Tile2i Position { get; }
        public RelTile1i MaxRadius { get; }

        public SimpleVirtualResource(VirtualResourceProductProto product, Quantity configuredCapacity, Tile2i position, RelTile1i maxRadius)
        {
            Product = product;
            ConfiguredCapacity = configuredCapacity;
            Position = position;
            MaxRadius = maxRadius;
        }

        public override string ToString() => $"{ConfiguredCapacity} {Product.Id} at {Position}";
    }
}
