// Stand-in for the game's storages (not the game's code): a layout entity built from a storage proto.
using Mafi.Core.Entities;
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;

namespace Mafi.Core.Buildings.Storages
{
    public abstract class StorageBase : LayoutEntity
    {
        private readonly StorageBaseProto m_proto;

        protected StorageBase(EntityId id, StorageBaseProto proto, TileTransform transform, EntityContext context)
            : base(id, proto, transform, context)
        {
            m_proto = proto;
        }
    }
}
