// Stand-in for the game's fractional product quantity (not the game's code).
using System;

namespace Mafi
{
    public readonly struct PartialQuantity : IEquatable<PartialQuantity>, IComparable<PartialQuantity>, IFormattable
    {
        public readonly Fix32 Value;

        public static readonly PartialQuantity Zero = default;
        public static readonly PartialQuantity MaxValue = new PartialQuantity(Fix32.MaxValue);

        public static readonly PartialQuantity One = new PartialQuantity(Fix32.One);

        public PartialQuantity(Fix32 value) { Value = value; }

        /// <summary>The whole units, rounded down.</summary>
        public Quantity IntegerPart => new Quantity(Value.ToIntFloored());

        public bool IsPositive => Value.IsPositive;
        public bool IsNotPositive => Value.IsNotPositive;
        public bool IsZero => Value.IsZero;

        public PartialQuantity Min(PartialQuantity other) => Value <= other.Value ? this : other;
        public PartialQuantity Max(PartialQuantity other) => Value >= other.Value ? this : other;
        public PartialQuantity ScaledBy(Percent percent) => new PartialQuantity(Value.ScaledBy(percent));
        public Quantity ToQuantityCeiled() => Value.ToQuantityCeiled();
        public Quantity ToQuantityRounded() => Value.ToQuantityRounded();

        public static PartialQuantity operator +(PartialQuantity a, PartialQuantity b) => new PartialQuantity(a.Value + b.Value);
        public static PartialQuantity operator -(PartialQuantity a, PartialQuantity b) => new PartialQuantity(a.Value - b.Value);
        public static PartialQuantity operator *(PartialQuantity a, int b) => new PartialQuantity(a.Value * b);
        public static PartialQuantity operator *(int a, PartialQuantity b) => new PartialQuantity(b.Value * a);
        public static PartialQuantity operator /(PartialQuantity a, int b) => new PartialQuantity(a.Value / b);
        public static bool operator ==(PartialQuantity a, PartialQuantity b) => a.Value == b.Value;
        public static bool operator !=(PartialQuantity a, PartialQuantity b) => a.Value != b.Value;
        public static bool operator <(PartialQuantity a, PartialQuantity b) => a.Value < b.Value;
        public static bool operator >(PartialQuantity a, PartialQuantity b) => a.Value > b.Value;
        public static bool operator <=(PartialQuantity a, PartialQuantity b) => a.Value <= b.Value;
        public static bool operator >=(PartialQuantity a, PartialQuantity b) => a.Value >= b.Value;

        public bool Equals(PartialQuantity other) => Value == other.Value;
        public override bool Equals(object obj) => obj is PartialQuantity other && Equals(other);
        public override int GetHashCode() => Value.GetHashCode();
        public int CompareTo(PartialQuantity other) => Value.CompareTo(other.Value);
        public override string ToString() => Value.ToString();
        /// <summary>
        /// This stub ignores both the format and the provider and always returns the plain Fix32
        /// text, while the IFormattable contract expects the format string to be applied.
        /// </summary>
        public string ToString(string format, IFormatProvider provider) => ToString();
    }
}
