// Stand-in for the game's unity points (not the game's code): a fixed-point amount.
using System;

namespace Mafi
{
    public readonly struct Upoints : IEquatable<Upoints>, IComparable<Upoints>, IFormattable
    {
        public readonly Fix32 Value;

        public static readonly Upoints Zero = default;

        public Upoints(Fix32 value) { Value = value; }

        public bool IsPositive => Value.IsPositive;
        public bool IsNotPositive => Value.IsNotPositive;

        public static Upoints operator +(Upoints a, Upoints b) => new Upoints(a.Value + b.Value);
        public static Upoints operator -(Upoints a, Upoints b) => new Upoints(a.Value - b.Value);
        public static bool operator ==(Upoints a, Upoints b) => a.Value == b.Value;
        public static bool operator !=(Upoints a, Upoints b) => a.Value != b.Value;
        public static bool operator <(Upoints a, Upoints b) => a.Value < b.Value;
        public static bool operator >(Upoints a, Upoints b) => a.Value > b.Value;
        public static bool operator <=(Upoints a, Upoints b) => a.Value <= b.Value;
        public static bool operator >=(Upoints a, Upoints b) => a.Value >= b.Value;

        public bool Equals(Upoints other) => Value == other.Value;
        public override bool Equals(object obj) => obj is Upoints other && Equals(other);
        public override int GetHashCode() => Value.GetHashCode();
        public int CompareTo(Upoints other) => Value.CompareTo(other.Value);
        public override string ToString() => Value + " Upoints";
        public string ToString(string format, IFormatProvider provider) => ToString();
    }

    public static class UpointsExtensions
    {
        public static Upoints Upoints(this int value) => new Upoints(Fix32.FromInt(value));
        public static Upoints Upoints(this double value) => new Upoints(Fix32.FromDouble(value));
        public static Upoints Upoints(this float value) => new Upoints(Fix32.FromDouble(value));
    }
}
