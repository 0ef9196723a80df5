// Stand-in for the game's angle type (not the game's code): an angle in degrees.
using System;

namespace Mafi
{
    public readonly struct AngleDegrees1f
    {
        public Fix32 Degrees { get; }

        public static readonly AngleDegrees1f Zero = default;
        public static readonly AngleDegrees1f Deg90 = FromDegrees(90);

        private AngleDegrees1f(Fix32 degrees) { Degrees = degrees; }

        /// <summary>The same direction, from 0 to less than 360 degrees.</summary>
        public AngleDegrees1f Normalized => new AngleDegrees1f(Fix32.FromRaw(((Degrees.RawValue % (360 * Fix32.SCALE)) + 360 * Fix32.SCALE) % (360 * Fix32.SCALE)));

        public static AngleDegrees1f operator +(AngleDegrees1f a, AngleDegrees1f b) => new AngleDegrees1f(a.Degrees + b.Degrees);
        public static bool operator ==(AngleDegrees1f a, AngleDegrees1f b) => a.Degrees == b.Degrees;
        public static bool operator !=(AngleDegrees1f a, AngleDegrees1f b) => a.Degrees != b.Degrees;
        public override bool Equals(object obj) => obj is AngleDegrees1f other && this == other;
        public override int GetHashCode() => Degrees.GetHashCode();

        public static void Serialize(AngleDegrees1f value, Mafi.Serialization.BlobWriter writer) => writer.WriteInt(value.Degrees.RawValue);
        public static AngleDegrees1f Deserialize(Mafi.Serialization.BlobReader reader) => new AngleDegrees1f(Fix32.FromRaw(reader.ReadInt()));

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
