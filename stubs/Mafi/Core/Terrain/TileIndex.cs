// Stand-in for the game's terrain (not the game's code): the index of a tile of the map.
namespace Mafi.Core.Terrain
{
    public readonly struct TileIndex
    {
        public readonly int Value;

        public TileIndex(int value) { Value = value; }
    }
}
