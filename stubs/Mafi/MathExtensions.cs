// Stand-in for the game's basic types (not the game's code): Min, Max, rounding and comparing numbers.
namespace Mafi
{
    public static class MathExtensions
    {
        public static int Min(this int value, int other) => value < other ? value : other;
        public static int Max(this int value, int other) => value > other ? value : other;
        public static int Clamp(this int value, int min, int max) => value < min ? min : value > max ? max : value;
        public static int CeilToInt(this double value) => (int)System.Math.Ceiling(value);
        public static int CeilToInt(this float value) => (int)System.Math.Ceiling(value);
        public static int RoundToInt(this float value) => (int)System.Math.Round(value);
        public static int RoundToInt(this double value) => (int)System.Math.Round(value);
        /// <summary>The nearest multiple of the step, e.g. 1.26 to a step of 0.1 is 1.3.</summary>
        public static float RoundToMultipleOf(this float value, float step) => (float)(System.Math.Round(value / step) * step);
        public static bool IsNear(this float value, float other, float epsilon = 1e-4f) => System.Math.Abs(value - other) <= epsilon;
    }
}
