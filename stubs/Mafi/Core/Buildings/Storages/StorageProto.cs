// Stand-in for the game's storages (not the game's code): a proto holds what it was given.
using System.Collections.Generic;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Buildings.Storages
{
    /// <summary>A storage for one product at a time, chosen among the products it can store.</summary>
    public class StorageProto : StorageBaseProto
    {
        public readonly ImmutableArray<ProductProto> StorableProducts;

        public StorageProto(ID id, Str strings, EntityLayout layout, Gfx graphics, Quantity capacity, Quantity transferLimit, Duration transferLimitDuration,
            IEnumerable<ProductProto> storableProducts)
            : base(id, strings, layout, graphics, capacity, transferLimit, transferLimitDuration)
        {
            StorableProducts = ImmutableArray.Create(new List<ProductProto>(storableProducts).ToArray());
        }
    }
}
