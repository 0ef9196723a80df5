// Stand-in for the game's fixed-point number (not the game's code): thousandths held in an int.
using System;
using System.Globalization;

namespace Mafi
{
    public readonly struct Fix32 : IEquatable<Fix32>, IComparable<Fix32>, IFormattable
    {
        public const int SCALE = 1000;
        public readonly int RawValue;

        public static readonly Fix32 Zero = default;
        public static readonly Fix32 One = FromInt(1);
        public static readonly Fix32 Three = FromInt(3);
        public static readonly Fix32 Half = FromFraction(1, 2);
        public static readonly Fix32 Quarter = FromFraction(1, 4);
        public static readonly Fix32 MaxValue = FromRaw(int.MaxValue);

        private Fix32(int raw) { RawValue = raw; }

        public static Fix32 FromRaw(int raw) => new Fix32(raw);
        public static Fix32 FromInt(int value) => new Fix32(value * SCALE);
        public static Fix32 FromDouble(double value) => new Fix32((int)Math.Round(value * SCALE));
        public static Fix32 FromFloat(float value) => FromDouble(value);
        public static Fix32 FromFraction(long numerator, long denominator) => new Fix32((int)(numerator * SCALE / denominator));

        public bool IsPositive => RawValue > 0;
        public bool IsNegative => RawValue < 0;
        public bool IsZero => RawValue == 0;
        public bool IsNotPositive => RawValue <= 0;

        public int ToIntFloored() => (int)Math.Floor((double)RawValue / SCALE);
        public int ToIntCeiled() => (int)Math.Ceiling((double)RawValue / SCALE);
        public int ToIntRounded() => (int)Math.Round((double)RawValue / SCALE, MidpointRounding.AwayFromZero);
        public float ToFloat() => (float)RawValue / SCALE;
        public double ToDouble() => (double)RawValue / SCALE;
        public Fix32 Abs() => new Fix32(Math.Abs(RawValue));
        public Fix32 Min(Fix32 other) => RawValue <= other.RawValue ? this : other;
        public Fix32 Max(Fix32 other) => RawValue >= other.RawValue ? this : other;
        public Fix32 ScaledBy(Percent percent) => new Fix32((int)((long)RawValue * percent.RawValue / Percent.SCALE));
        public Quantity ToQuantityCeiled() => new Quantity(ToIntCeiled());
        public Quantity ToQuantityRounded() => new Quantity(ToIntRounded());
        public Percent ToPercent() => Percent.FromRaw((int)((long)RawValue * Percent.SCALE / SCALE));
        public Fix64 ToFix64() => new Fix64(ToDouble());
        /// <summary>Rounded to at most that many decimals, fewer for large numbers.</summary>
        public string ToStringRoundedAdaptive(int maxDecimals)
        {
            double value = ToDouble();
            int decimals = Math.Abs(value) >= 100 ? 0 : Math.Abs(value) >= 10 ? Math.Min(1, maxDecimals) : maxDecimals;
            return Math.Round(value, decimals).ToString(CultureInfo.InvariantCulture);
        }

        public static Fix32 operator +(Fix32 a, Fix32 b) => new Fix32(a.RawValue + b.RawValue);
        public static Fix32 operator -(Fix32 a, Fix32 b) => new Fix32(a.RawValue - b.RawValue);
        public static Fix32 operator -(Fix32 a) => new Fix32(-a.RawValue);
        public static Fix32 operator *(Fix32 a, Fix32 b) => new Fix32((int)((long)a.RawValue * b.RawValue / SCALE));
        public static Fix32 operator *(Fix32 a, int b) => new Fix32(a.RawValue * b);
        public static Fix32 operator *(int a, Fix32 b) => new Fix32(a * b.RawValue);
        public static Fix32 operator /(Fix32 a, Fix32 b) => new Fix32((int)((long)a.RawValue * SCALE / b.RawValue));
        public static Fix32 operator /(Fix32 a, int b) => new Fix32(a.RawValue / b);
        public static implicit operator Fix32(int value) => FromInt(value);
        public static bool operator ==(Fix32 a, Fix32 b) => a.RawValue == b.RawValue;
        public static bool operator !=(Fix32 a, Fix32 b) => a.RawValue != b.RawValue;
        public static bool operator <(Fix32 a, Fix32 b) => a.RawValue < b.RawValue;
        public static bool operator >(Fix32 a, Fix32 b) => a.RawValue > b.RawValue;
        public static bool operator <=(Fix32 a, Fix32 b) => a.RawValue <= b.RawValue;
        public static bool operator >=(Fix32 a, Fix32 b) => a.RawValue >= b.RawValue;

        public bool Equals(Fix32 other) => RawValue == other.RawValue;
        public override bool Equals(object obj) => obj is Fix32 other && Equals(other);
        public override int GetHashCode() => RawValue;
        public int CompareTo(Fix32 other) => RawValue.CompareTo(other.RawValue);
        public override string ToString() => ToDouble().ToString("0.###", CultureInfo.InvariantCulture);
        public string ToString(string format, IFormatProvider provider) => ToString();
    }

    public static class FloatExtensions
    {
        public static Fix32 ToFix32(this int value) => Fix32.FromInt(value);
        public static Fix32 ToFix32Unchecked(this int value) => Fix32.FromInt(value);
        public static Fix64 ToFix64(this int value) => new Fix64(value);
        public static Fix32 ToFix32(this float value) => Fix32.FromDouble(value);
        public static Fix32 ToFix32(this double value) => Fix32.FromDouble(value);
        public static PartialQuantity Quantity(this Fix32 value) => new PartialQuantity(value);
        public static PartialQuantity Quantity(this double value) => new PartialQuantity(value.ToFix32());
    }
}
