// Stand-in for the game's layout entities (not the game's code).
namespace Mafi.Core.Entities.Static.Layout
{
    public abstract class LayoutEntity : LayoutEntityBase
    {
        protected LayoutEntity(EntityId id, LayoutEntityProto proto, TileTransform transform, EntityContext context)
            : base(id, proto, transform, context)
        {
        }
    }
}
