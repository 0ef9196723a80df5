// Stand-in for the game's speeds (not the game's code): km/h as tiles per tick (a tile is two meters, a second ten ticks).
namespace Mafi
{
    public static class SpeedExtensions
    {
        public static RelTile1f Kmh(this int kmh) => new RelTile1f((kmh / 3.6 / 2 / 10).ToFix32());
    }
}
