// Stand-in for the game's terrain (not the game's code): its size in tiles.
namespace Mafi.Core.Terrain
{
    public class TerrainManager
    {
        public int TerrainWidth { get; } = 1024;
        public int TerrainHeight { get; } = 1024;

        public bool IsOffLimitsOrInvalid(Tile2i tile) => tile.X < 0 || tile.Y < 0 || tile.X >= TerrainWidth || tile.Y >= TerrainHeight;

        public TileIndex GetTileIndex(Tile2i tile) => new TileIndex(tile.Y * TerrainWidth + tile.X);

        /// <summary>The stand-in's map has no ocean.</summary>
        public bool IsOcean(TileIndex index) => false;
    }
}
