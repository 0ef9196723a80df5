// Stand-in for the game's layout entities (not the game's code): a static entity built from a layout proto.
namespace Mafi.Core.Entities.Static.Layout
{
    public abstract class LayoutEntityBase : StaticEntity
    {
        protected LayoutEntityBase(EntityId id, LayoutEntityProto proto, TileTransform transform, EntityContext context)
            : base(id, proto, transform, context)
        {
        }
    }
}
