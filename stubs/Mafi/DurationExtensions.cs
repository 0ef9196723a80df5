// Stand-in for the game's basic types (not the game's code): durations from numbers.
namespace Mafi
{
    public static class DurationExtensions
    {
        public static Duration Ticks(this int ticks) => new Duration(ticks);
    }
}
