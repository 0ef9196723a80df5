// Stand-in for the game's product quantity (not the game's code): whole units held in an int.
using System;
using Mafi.Serialization;

namespace Mafi
{
    public readonly struct Quantity : IEquatable<Quantity>, IComparable<Quantity>, IFormattable
    {
        public readonly int Value;

        public static readonly Quantity Zero = default;
        public static readonly Quantity One = new Quantity(1);
        public static readonly Quantity MaxValue = new Quantity(int.MaxValue);
        public static readonly Quantity MinValue = new Quantity(int.MinValue);

        public Quantity(int value) { Value = value; }

        public bool IsPositive => Value > 0;
        public bool IsNegative => Value < 0;
        public bool IsZero => Value == 0;
        public bool IsNotPositive => Value <= 0;
        public bool IsNotZero => Value != 0;

        public Quantity Min(Quantity other) => Value <= other.Value ? this : other;
        public Quantity Max(Quantity other) => Value >= other.Value ? this : other;
        public Quantity ScaledBy(Percent percent) => new Quantity(percent.Apply(Value));
        public PartialQuantity AsPartial => new PartialQuantity(Value);

        public static Quantity operator +(Quantity a, Quantity b) => new Quantity(a.Value + b.Value);
        public static Quantity operator -(Quantity a, Quantity b) => new Quantity(a.Value - b.Value);
        public static Quantity operator -(Quantity a) => new Quantity(-a.Value);
        public static Quantity operator *(Quantity a, int b) => new Quantity(a.Value * b);
        public static Quantity operator *(int a, Quantity b) => new Quantity(a * b.Value);
        public static Quantity operator /(Quantity a, int b) => new Quantity(a.Value / b);
        public static bool operator ==(Quantity a, Quantity b) => a.Value == b.Value;
        public static bool operator !=(Quantity a, Quantity b) => a.Value != b.Value;
        public static bool operator <(Quantity a, Quantity b) => a.Value < b.Value;
        public static bool operator >(Quantity a, Quantity b) => a.Value > b.Value;
        public static bool operator <=(Quantity a, Quantity b) => a.Value <= b.Value;
        public static bool operator >=(Quantity a, Quantity b) => a.Value >= b.Value;

        public bool Equals(Quantity other) => Value == other.Value;
        public override bool Equals(object obj) => obj is Quantity other && Equals(other);
        public override int GetHashCode() => Value;
        public int CompareTo(Quantity other) => Value.CompareTo(other.Value);
        public override string ToString() => Value.ToString();

        public static void Serialize(Quantity value, BlobWriter writer) => writer.WriteInt(value.Value);
        public static Quantity Deserialize(BlobReader reader) => new Quantity(reader.ReadInt());
        public string ToString(string format, IFormatProvider provider) => Value.ToString(format, provider);
    }

    public static class QuantityExtensions
    {
        public static Quantity Quantity(this int value) => new Quantity(value);
    }
}
