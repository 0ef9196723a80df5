// Stand-in for the game's static entities (not the game's code): an entity placed on the map.
namespace Mafi.Core.Entities.Static
{
    public abstract class StaticEntity : Entity
    {
        public TileTransform Transform { get; }
        public EntityContext Context { get; }

        protected StaticEntity(EntityId id, EntityProto proto, TileTransform transform, EntityContext context)
            : base(id, proto)
        {
            Transform = transform;
            Context = context;
        }
    }
}
