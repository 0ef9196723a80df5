// Stand-in for the game's terrain designations (not the game's code): 4 by 4 tile squares.
namespace Mafi.Core.Terrain.Designation
{
    public class TerrainDesignation
    {
        /// <summary>The edge of one designation, in tiles.</summary>
        public const int SIZE = 4;

        /// <summary>The corner of the designation that holds the tile.</summary>
        public static Tile2i GetOrigin(Tile2i tile) => new Tile2i(tile.X - mod(tile.X), tile.Y - mod(tile.Y));

        private static int mod(int value) => ((value % SIZE) + SIZE) % SIZE;
    }
}
