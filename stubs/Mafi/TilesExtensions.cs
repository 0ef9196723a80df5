// Stand-in for the game's numbers-to-units helpers (not the game's code).
namespace Mafi
{
    public static class TilesExtensions
    {
        public static RelTile1f Tiles(this double value) => new RelTile1f(value.ToFix32());
        public static RelTile1f Tiles(this int value) => new RelTile1f(value.ToFix32());
        public static AngleDegrees1f Degrees(this int value) => AngleDegrees1f.FromDegrees(value);
    }
}
