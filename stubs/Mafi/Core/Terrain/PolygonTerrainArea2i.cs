// Stand-in for the game's terrain areas (not the game's code): a polygon of tiles.
using Mafi.Collections.ImmutableCollections;

namespace Mafi.Core.Terrain
{
    public class PolygonTerrainArea2i
    {
        public readonly ImmutableArray<Tile2i> Polygon;

        public PolygonTerrainArea2i(ImmutableArray<Tile2i> polygon)
        {
            Polygon = polygon;
        }
    }
}
