// Stand-in for the game's roads (not the game's code): an entity of a road entrance proto.
using Mafi.Core.Entities;
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;

namespace Mafi.Core.Roads
{
    public class RoadEntranceEntity : LayoutEntityBase
    {
        public new RoadEntranceEntityProto Prototype => (RoadEntranceEntityProto)base.Prototype;

        public RoadEntranceEntity(EntityId id, RoadEntranceEntityProto proto, TileTransform transform, EntityContext context, RoadsManager roadsManager)
            : base(id, proto, transform, context)
        {
        }
    }
}
