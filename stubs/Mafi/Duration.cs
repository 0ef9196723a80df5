// Stand-in for the game's basic types (not the game's code): a span of simulation steps (ticks).
// A month is 600 ticks (30 days of 20 ticks).
using System;
using Mafi.Serialization;

namespace Mafi
{
    public readonly struct Duration : IEquatable<Duration>, IComparable<Duration>
    {
        public static readonly Duration Zero = new Duration(0);
        public static readonly Duration OneTick = new Duration(1);
        public static readonly Duration OneDay = new Duration(20);
        public static readonly Duration OneMonth = new Duration(600);

        public readonly int Ticks;

        public Duration(int ticks) { Ticks = ticks; }

        /// <summary>The length of an animation of that many keyframes played at the given speed.</summary>
        public static Duration FromKeyframes(int keyframes, float speed = 1f) => new Duration((int)System.Math.Round(keyframes * 10 / 30f / speed));

        public int Value => Ticks;
        /// <summary>Whole months (of 30 days).</summary>
        public int Months => Ticks / OneMonth.Ticks;
        /// <summary>Years (of 12 months).</summary>
        public Fix32 Years => Fix32.FromFraction(Ticks, 12L * OneMonth.Ticks);
        public Duration ScaledBy(Percent percent) => new Duration(percent.Apply(Ticks));

        public static Duration operator +(Duration a, Duration b) => new Duration(a.Ticks + b.Ticks);
        public static Duration operator -(Duration a, Duration b) => new Duration(a.Ticks - b.Ticks);
        public static Duration operator *(Duration a, int b) => new Duration(a.Ticks * b);
        public static Duration operator /(Duration a, int b) => new Duration(a.Ticks / b);
        public static bool operator <(Duration a, Duration b) => a.Ticks < b.Ticks;
        public static bool operator >(Duration a, Duration b) => a.Ticks > b.Ticks;
        public static bool operator <=(Duration a, Duration b) => a.Ticks <= b.Ticks;
        public static bool operator >=(Duration a, Duration b) => a.Ticks >= b.Ticks;
        public static bool operator ==(Duration a, Duration b) => a.Ticks == b.Ticks;
        public static bool operator !=(Duration a, Duration b) => a.Ticks != b.Ticks;

        public bool Equals(Duration other) => Ticks == other.Ticks;
        public override bool Equals(object obj) => obj is Duration other && Equals(other);
        public override int GetHashCode() => Ticks;
        public int CompareTo(Duration other) => Ticks.CompareTo(other.Ticks);
        public override string ToString() => $"{Ticks} ticks";

        public static void Serialize(Duration value, BlobWriter writer) => writer.WriteInt(value.Ticks);
        public static Duration Deserialize(BlobReader reader) => new Duration(reader.ReadInt());
    }
}
