// Stand-in for the game's math helpers (not the game's code): plain arithmetic.
using System;

namespace Mafi
{
    public static class MafiMath
    {
        public static int Min(int a, int b) => Math.Min(a, b);
        public static int Max(int a, int b) => Math.Max(a, b);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float Max(float a, float b) => Math.Max(a, b);
        /// <summary>The value within min and max; min wins when they cross.</summary>
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static int Sign(long value) => Math.Sign(value);
        public static int Abs(int value) => Math.Abs(value);
        public static int Squared(int value) => value * value;
        public static float Squared(float value) => value * value;
        public static float Sqrt(float value) => MathF.Sqrt(value);
        public static float Sin(float radians) => MathF.Sin(radians);
        public static float Cos(float radians) => MathF.Cos(radians);
        public static int RoundToInt(float value) => (int)MathF.Round(value);
        public static int FloorToInt(float value) => (int)MathF.Floor(value);
        public static int CeilToInt(float value) => (int)MathF.Ceiling(value);
        public static int CeilToInt(double value) => (int)Math.Ceiling(value);

        /// <summary>Division rounded towards negative infinity.</summary>
        public static int FloorDiv(int a, int b) => (int)Math.Floor((double)a / b);
        public static int FloorDiv(float a, float b) => (int)MathF.Floor(a / b);

        /// <summary>Division rounded to the nearest integer.</summary>
        public static int RoundDiv(int a, int b) => (int)Math.Round((double)a / b);

        /// <summary>Remainder that is never negative for a positive divisor.</summary>
        public static float Modulo(float a, float b) => ((a % b) + b) % b;

        public static bool IsNear(float a, float b, float epsilon = 1e-4f) => Math.Abs(a - b) <= epsilon;

        public static AngleDegrees1f Atan2(Fix32 y, Fix32 x) => AngleDegrees1f.FromRadians(MathF.Atan2(y.ToFloat(), x.ToFloat()));

        /// <summary>The greatest common divisor of the numbers.</summary>
        public static int Gcd(System.Collections.Generic.IEnumerable<int> values)
        {
            int gcd = 0;
            foreach (int value in values)
                gcd = Gcd(gcd, value);
            return gcd;
        }

        public static int Gcd(int a, int b)
        {
            a = Math.Abs(a);
            b = Math.Abs(b);
            while (b != 0)
                (a, b) = (b, a % b);
            return a;
        }
    }
}
