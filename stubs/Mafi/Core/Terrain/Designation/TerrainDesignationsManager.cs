// Stand-in for the game's terrain designations (not the game's code): the range a drag designates.
using System.Runtime.CompilerServices;

namespace Mafi.Core.Terrain.Designation
{
    public class TerrainDesignationsManager
    {
        /// <summary>The longest edge of the area one drag designates, in tiles.</summary>
        public const int MAX_RANGE_EDGE = 192;

        /// <summary>
        /// The origins of the first and last designation of the rectangle between two corners, in
        /// either order; the rectangle is cut to MAX_RANGE_EDGE from its smaller corner.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetCanonicalDesignationRange(Tile2i fromCoord, Tile2i toCoord, out Tile2i minCoord, out Tile2i maxCoord)
        {
            Tile2i min = fromCoord.Min(toCoord);
            Tile2i max = fromCoord.Max(toCoord);
            int edge = MAX_RANGE_EDGE - TerrainDesignation.SIZE;
            minCoord = TerrainDesignation.GetOrigin(min);
            maxCoord = TerrainDesignation.GetOrigin(new Tile2i((max.X).Min(min.X + edge), (max.Y).Min(min.Y + edge)));
        }

        /// <summary>Designates the range between two corners; returns how many designations it holds.</summary>
        public int Designate(Tile2i fromCoord, Tile2i toCoord)
        {
            GetCanonicalDesignationRange(fromCoord, toCoord, out Tile2i min, out Tile2i max);
            int count = ((max.X - min.X) / TerrainDesignation.SIZE + 1) * ((max.Y - min.Y) / TerrainDesignation.SIZE + 1);
            Log.Info($"Designated {count} mining designations from {min} to {max}");
            return count;
        }
    }
}
