// Stand-in for the game's entity placement (not the game's code): where an entity is to be added.
using System;

namespace Mafi.Core.Entities
{
    public readonly struct EntityAddRequestData
    {
        public readonly TileTransform Transform;
        public readonly bool IgnoreErrors;
        public readonly Option<Predicate<EntityId>> IgnoreForCollisions;
        public readonly bool RecordTileErrors;

        public EntityAddRequestData(TileTransform transform, bool ignoreErrors = false, Predicate<EntityId> ignoreForCollisions = null, bool recordTileErrors = false)
        {
            Transform = transform;
            IgnoreErrors = ignoreErrors;
            IgnoreForCollisions = ignoreForCollisions;
            RecordTileErrors = recordTileErrors;
        }
    }
}
