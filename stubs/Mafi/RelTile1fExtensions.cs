// Stand-in for the game's tile distances (not the game's code): a tile is two meters.
namespace Mafi
{
    public static class RelTile1fExtensions
    {
        public static RelTile1f Tiles(this float tiles) => new RelTile1f(tiles.ToFix32());
        public static RelTile1f Meters(this int meters) => new RelTile1f((meters / 2.0).ToFix32());
        public static RelTile1f Meters(this float meters) => new RelTile1f((meters / 2.0).ToFix32());
        public static RelTile1f Meters(this double meters) => new RelTile1f((meters / 2.0).ToFix32());
    }
}
