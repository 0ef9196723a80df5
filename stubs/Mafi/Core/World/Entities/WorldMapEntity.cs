// Stand-in for the game's world map entities (not the game's code): the base of what stands on a
// world map location.
using Mafi.Core.Entities;

namespace Mafi.Core.World.Entities
{
    public abstract class WorldMapEntity : Entity, IWorldMapEntity
    {
        protected WorldMapEntity(EntityId id, WorldMapEntityProto prototype) : base(id, prototype) { }
    }
}
