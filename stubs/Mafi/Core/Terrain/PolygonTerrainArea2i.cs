// Stand-in for the game's terrain areas (not the game's code): a polygon of tiles.
using System.Linq;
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

        /// <summary>The tile at the middle of the polygon's bounding box.</summary>
        public Tile2i BoundingBoxCenter => new Tile2i((Polygon.Min(t => t.X) + Polygon.Max(t => t.X)) / 2, (Polygon.Min(t => t.Y) + Polygon.Max(t => t.Y)) / 2);

        /// <summary>Whether the tile is in the polygon's bounding box.</summary>
        public bool ContainsTile(Tile2i tile)
            => tile.X >= Polygon.Min(t => t.X) && tile.X <= Polygon.Max(t => t.X) && tile.Y >= Polygon.Min(t => t.Y) && tile.Y <= Polygon.Max(t => t.Y);

        public override string ToString() => string.Join(" ", Polygon);
    }
}
