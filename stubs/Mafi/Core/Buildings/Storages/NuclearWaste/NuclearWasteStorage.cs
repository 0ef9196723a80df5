// Stand-in for the game's storages (not the game's code): no waste has retired yet in the stand-in.
using Mafi.Core.Entities;
using Mafi.Core.Entities.Static;

namespace Mafi.Core.Buildings.Storages.NuclearWaste
{
    public class NuclearWasteStorage : Storage
    {
        public bool DoNotSendRetiredWasteToOutputPort { get; internal set; }

        public NuclearWasteStorage(EntityId id, NuclearWasteStorageProto proto, TileTransform transform, EntityContext context)
            : base(id, proto, transform, context)
        {
        }

        public int? YearsUntilFirstWasteGetsRetired() => null;
    }
}
