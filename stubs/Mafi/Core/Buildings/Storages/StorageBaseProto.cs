// Stand-in for the game's storages (not the game's code): a proto holds what it was given.
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Buildings.Storages
{
    /// <summary>A prototype of a building that stores products.</summary>
    public class StorageBaseProto : LayoutEntityProto
    {
        public Quantity Capacity { get; }
        /// <summary>The most that moves in or out during TransferLimitDuration.</summary>
        public Quantity TransferLimit { get; }
        public Duration TransferLimitDuration { get; }

        public StorageBaseProto(ID id, Str strings, EntityLayout layout, Gfx graphics, Quantity capacity, Quantity transferLimit, Duration transferLimitDuration)
            : base(id, strings, layout, graphics)
        {
            Capacity = capacity;
            TransferLimit = transferLimit;
            TransferLimitDuration = transferLimitDuration;
        }
    }
}
