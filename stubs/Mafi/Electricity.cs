// Stand-in for the game's electric power (not the game's code): kilowatts held in an int.
using System;
using Mafi.Serialization;

namespace Mafi
{
    public readonly struct Electricity : IEquatable<Electricity>, IComparable<Electricity>, IFormattable
    {
        public readonly int Value;

        public static readonly Electricity Zero = default;
        public static readonly Electricity MaxValue = new Electricity(int.MaxValue);

        public static Electricity FromKw(int kw) => new Electricity(kw);

        public Electricity(int kw) { Value = kw; }

        public bool IsZero => Value == 0;
        public bool IsPositive => Value > 0;
        public bool IsNotPositive => Value <= 0;
        public Electricity Min(Electricity other) => Value <= other.Value ? this : other;
        public Electricity ScaledBy(Percent percent) => new Electricity(percent.Apply(Value));

        public static Electricity operator +(Electricity a, Electricity b) => new Electricity(a.Value + b.Value);
        public static Electricity operator -(Electricity a, Electricity b) => new Electricity(a.Value - b.Value);
        public static bool operator ==(Electricity a, Electricity b) => a.Value == b.Value;
        public static bool operator !=(Electricity a, Electricity b) => a.Value != b.Value;
        public static bool operator <(Electricity a, Electricity b) => a.Value < b.Value;
        public static bool operator >(Electricity a, Electricity b) => a.Value > b.Value;
        public static bool operator <=(Electricity a, Electricity b) => a.Value <= b.Value;
        public static bool operator >=(Electricity a, Electricity b) => a.Value >= b.Value;

        public bool Equals(Electricity other) => Value == other.Value;
        public override bool Equals(object obj) => obj is Electricity other && Equals(other);
        public override int GetHashCode() => Value;
        public int CompareTo(Electricity other) => Value.CompareTo(other.Value);
        public static void Serialize(Electricity value, BlobWriter writer) => writer.WriteInt(value.Value);
        public static Electricity Deserialize(BlobReader reader) => new Electricity(reader.ReadInt());

        /// <summary>The value as the UI shows it.</summary>
        public Mafi.Localization.LocStrFormatted Format() => new Mafi.Localization.LocStrFormatted(ToString());

        public override string ToString() => Value + " kW";
        public string ToString(string format, IFormatProvider provider) => ToString();
    }

    public static class ElectricityExtensions
    {
        public static Electricity Kw(this int value) => new Electricity(value);
        public static Electricity Mw(this int value) => new Electricity(value * 1000);
    }
}
