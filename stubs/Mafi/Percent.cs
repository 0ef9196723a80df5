// Stand-in for the game's percent value (not the game's code): hundredths of a percent held in an int.
using System;
using System.Globalization;

namespace Mafi
{
    public readonly struct Percent : IEquatable<Percent>, IComparable<Percent>, IFormattable
    {
        /// <summary>Raw value of 100 %.</summary>
        public const int SCALE = 10000;
        public readonly int RawValue;

        public static readonly Percent Zero = default;
        public static readonly Percent Hundred = new Percent(SCALE);
        public static readonly Percent Ninety = new Percent(SCALE * 9 / 10);
        public static readonly Percent MaxValue = new Percent(int.MaxValue);

        private Percent(int raw) { RawValue = raw; }

        public static Percent FromRaw(int raw) => new Percent(raw);
        public static Percent FromRatio(long numerator, long denominator) => new Percent((int)(numerator * SCALE / denominator));
        public static Percent FromFloat(float ratio) => new Percent((int)Math.Round(ratio * SCALE));
        public static Percent FromInt(int percent) => new Percent(percent * SCALE / 100);

        public bool IsPositive => RawValue > 0;
        public bool IsNegative => RawValue < 0;
        public bool IsZero => RawValue == 0;
        public bool IsNotPositive => RawValue <= 0;
        public bool IsNotZero => RawValue != 0;

        /// <summary>What is left of 100% after this: 25% gives 75%.</summary>
        public Percent InverseTo100() => new Percent(SCALE - RawValue);

        public bool IsNearHundred => System.Math.Abs(RawValue - SCALE) < 10;

        public static Percent FromRatio(int numerator, int denominator, bool zeroForZeroDenominator)
            => denominator == 0 && zeroForZeroDenominator ? Zero : FromRatio(numerator, (long)denominator);

        public string ToStringRounded() => ToIntPercentRounded() + "%";
        public int ToIntPercentRounded() => (int)Math.Round(RawValue / 100.0, MidpointRounding.AwayFromZero);
        public float ToFloat() => (float)RawValue / SCALE;
        public Fix32 ToFix32() => Fix32.FromFraction(RawValue, SCALE);

        /// <summary>The share of value, rounded.</summary>
        public int Apply(int value) => (int)Math.Round((double)value * RawValue / SCALE, MidpointRounding.AwayFromZero);
        public Fix32 Apply(Fix32 value) => value.ScaledBy(this);
        public Percent Min(Percent other) => RawValue <= other.RawValue ? this : other;
        public Percent Max(Percent other) => RawValue >= other.RawValue ? this : other;
        public Percent Clamp(Percent min, Percent max) => Max(min).Min(max);

        public static Percent operator +(Percent a, Percent b) => new Percent(a.RawValue + b.RawValue);
        public static Percent operator -(Percent a, Percent b) => new Percent(a.RawValue - b.RawValue);
        public static Percent operator -(Percent a) => new Percent(-a.RawValue);
        public static Percent operator *(Percent a, int b) => new Percent(a.RawValue * b);
        public static Percent operator *(int a, Percent b) => new Percent(a * b.RawValue);
        public static Percent operator /(Percent a, int b) => new Percent(a.RawValue / b);
        public static Percent operator /(Percent a, Percent b) => new Percent((int)((long)a.RawValue * SCALE / b.RawValue));
        public static bool operator ==(Percent a, Percent b) => a.RawValue == b.RawValue;
        public static bool operator !=(Percent a, Percent b) => a.RawValue != b.RawValue;
        public static bool operator <(Percent a, Percent b) => a.RawValue < b.RawValue;
        public static bool operator >(Percent a, Percent b) => a.RawValue > b.RawValue;
        public static bool operator <=(Percent a, Percent b) => a.RawValue <= b.RawValue;
        public static bool operator >=(Percent a, Percent b) => a.RawValue >= b.RawValue;

        public bool Equals(Percent other) => RawValue == other.RawValue;
        public override bool Equals(object obj) => obj is Percent other && Equals(other);
        public override int GetHashCode() => RawValue;
        public int CompareTo(Percent other) => RawValue.CompareTo(other.RawValue);
        public override string ToString() => (RawValue / 100.0).ToString("0.##", CultureInfo.InvariantCulture) + "%";
        /// <summary>
        /// This stub ignores both the format and the provider and always gives the fixed "0.##%"
        /// invariant-culture text, while the IFormattable contract expects the format string to be
        /// applied.
        /// </summary>
        public string ToString(string format, IFormatProvider provider) => ToString();
    }

    public static class PercentExtensions
    {
        public static Percent Percent(this int value) => Mafi.Percent.FromRaw(value * 100);
        public static Percent Percent(this float value) => Mafi.Percent.FromRaw((int)Math.Round(value * 100));
        public static Percent Percent(this double value) => Mafi.Percent.FromRaw((int)Math.Round(value * 100));
    }
}
