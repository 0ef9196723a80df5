// Stand-in for the game's storages (not the game's code): a storage of spent fuel whose waste retires over the years.
using System.Collections.Generic;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Buildings.Storages.NuclearWaste
{
    public class NuclearWasteStorageProto : StorageProto
    {
        public NuclearWasteStorageProto(ID id, Str strings, EntityLayout layout, Gfx graphics, Quantity capacity, Quantity transferLimit, Duration transferLimitDuration,
            IEnumerable<ProductProto> storableProducts)
            : base(id, strings, layout, graphics, capacity, transferLimit, transferLimitDuration, storableProducts)
        {
        }
    }
}
