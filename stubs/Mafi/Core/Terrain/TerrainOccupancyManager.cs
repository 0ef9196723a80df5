// Stand-in for the game's terrain (not the game's code): which entity stands on a tile. The
// stand-in's entities take no room on the map, so no tile is occupied.
using System;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Static;

namespace Mafi.Core.Terrain
{
    public class TerrainOccupancyManager
    {
        public bool TryGetOccupyingEntityAt(Tile3i position, out IStaticEntity entity, Predicate<EntityId> ignoredEntity = null)
        {
            entity = null;
            return false;
        }
    }
}
