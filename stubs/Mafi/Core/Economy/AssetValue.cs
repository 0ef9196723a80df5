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

        public static readonly AssetValue Empty = new AssetValue(ImmutableArray<ProductQuantity>.Empty);

        public AssetValue(params ProductQuantity[] products) : this(ImmutableArray.Create(products)) { }

        /// <summary>Every quantity scaled by the percent, rounded to whole units.</summary>
        public AssetValue ScaledBy(Percent percent)
            => new AssetValue(Products.Map(p => p.WithNewQuantity(p.Quantity.ScaledBy(percent))));

        public AssetValue Apply(Percent percent) => ScaledBy(percent);

        public override string ToString() => string.Join(", ", Products.Select(p => p.ToString()));
    }
}
