// Stand-in for the game's bundle of products (not the game's code): holds the products given.
using System.Linq;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core;

namespace Mafi.Core.Economy
{
    public class AssetValue
    {
        public readonly ImmutableArray<ProductQuantity> Products;

        public AssetValue(ImmutableArray<ProductQuantity> products) { Products = products; }

        public override string ToString() => string.Join(", ", Products.Select(p => p.ToString()));
    }
}
