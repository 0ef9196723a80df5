// Stand-in for the game's basic types (not the game's code): durations from numbers. A second is
// ten ticks, a month sixty seconds, and an animation keyframe a thirtieth of a second.
namespace Mafi
{
    public static class DurationExtensions
    {
        public static Duration Ticks(this int ticks) => new Duration(ticks);
        public static Duration Seconds(this int seconds) => new Duration(seconds * 10);
        public static Duration Seconds(this float seconds) => new Duration((int)System.Math.Round(seconds * 10));
        public static Duration Seconds(this double seconds) => new Duration((int)System.Math.Round(seconds * 10));
        public static Duration Minutes(this int minutes) => new Duration(minutes * 600);
        public static Duration Months(this int months) => new Duration(months * Duration.OneMonth.Ticks);
        public static Duration Years(this int years) => new Duration(years * 12 * Duration.OneMonth.Ticks);
        public static Duration Keyframes(this int keyframes) => new Duration(keyframes * 10 / 30);
    }
}
