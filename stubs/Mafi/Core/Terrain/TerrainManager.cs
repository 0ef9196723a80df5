// Stand-in for the game's terrain (not the game's code): its size in tiles.
namespace Mafi.Core.Terrain
{
    public class TerrainManager
    {
        public int TerrainWidth { get; } = 1024;
        public int TerrainHeight { get; } = 1024;
    }
}
