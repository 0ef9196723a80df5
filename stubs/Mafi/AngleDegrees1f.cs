// Stand-in for the game's angle type (not the game's code): an angle in degrees.
using System;

namespace Mafi
{
    public readonly struct AngleDegrees1f
    {
        public Fix32 Degrees { get; }

        private AngleDegrees1f(Fix32 degrees) { Degrees = degrees; }

        public static AngleDegrees1f FromDegrees(int degrees) => new AngleDegrees1f(Fix32.FromInt(degrees));
        public static AngleDegrees1f FromRadians(float radians) => new AngleDegrees1f(Fix32.FromDouble(radians * 180f / MathF.PI));

        /// <summary>The vector of the given length pointing in this direction.</summary>
        public Vector2f DirectionVectorOfSize(Fix32 size)
        {
            float radians = Degrees.ToFloat() * MathF.PI / 180f;
            return new Vector2f(Fix32.FromDouble(MathF.Cos(radians) * size.ToFloat()), Fix32.FromDouble(MathF.Sin(radians) * size.ToFloat()));
        }

        public override string ToString() => $"{Degrees}°";
    }
}
