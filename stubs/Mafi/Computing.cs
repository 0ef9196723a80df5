// Stand-in for the game's computing power (not the game's code): TFlops held in an int.
using System;

namespace Mafi
{
    public readonly struct Computing : IEquatable<Computing>, IComparable<Computing>, IFormattable
    {
        public readonly int Value;

        public static readonly Computing Zero = default;
        public static readonly Computing MaxValue = new Computing(int.MaxValue);

        public Computing(int tflops) { Value = tflops; }

        public bool IsPositive => Value > 0;
        public bool IsNotPositive => Value <= 0;
        public Computing ScaledBy(Percent percent) => new Computing(percent.Apply(Value));

        public static bool operator ==(Computing a, Computing b) => a.Value == b.Value;
        public static bool operator !=(Computing a, Computing b) => a.Value != b.Value;
        public static bool operator <(Computing a, Computing b) => a.Value < b.Value;
        public static bool operator >(Computing a, Computing b) => a.Value > b.Value;
        public static bool operator <=(Computing a, Computing b) => a.Value <= b.Value;
        public static bool operator >=(Computing a, Computing b) => a.Value >= b.Value;

        public bool Equals(Computing other) => Value == other.Value;
        public override bool Equals(object obj) => obj is Computing other && Equals(other);
        public override int GetHashCode() => Value;
        public int CompareTo(Computing other) => Value.CompareTo(other.Value);
        public override string ToString() => Value + " TFlops";
        public string ToString(string format, IFormatProvider provider) => ToString();
    }

    public static class ComputingExtensions
    {
        public static Computing TFlops(this int value) => new Computing(value);
    }
}
