// Stand-in for the game's basic types (not the game's code): a wide fixed-point number, kept as a double.
using System;
using System.Globalization;

namespace Mafi
{
    public readonly struct Fix64 : IEquatable<Fix64>, IComparable<Fix64>
    {
        /// <summary>
        /// A double here, so arithmetic rounds as floating point, not in fixed steps.
        /// </summary>
        private readonly double m_value;

        public Fix64(double value) { m_value = value; }

        public static implicit operator Fix64(int value) => new Fix64(value);

        public double ToDouble() => m_value;
        public string ToStringRounded(int decimals = 0) => Math.Round(m_value, decimals).ToString(CultureInfo.InvariantCulture);

        public static Fix64 operator +(Fix64 a, Fix64 b) => new Fix64(a.m_value + b.m_value);
        public static Fix64 operator -(Fix64 a, Fix64 b) => new Fix64(a.m_value - b.m_value);
        public static Fix64 operator *(Fix64 a, Fix64 b) => new Fix64(a.m_value * b.m_value);
        public static Fix64 operator /(Fix64 a, Fix64 b) => new Fix64(a.m_value / b.m_value);

        public bool Equals(Fix64 other) => m_value == other.m_value;
        public override bool Equals(object obj) => obj is Fix64 other && Equals(other);
        public override int GetHashCode() => m_value.GetHashCode();
        public int CompareTo(Fix64 other) => m_value.CompareTo(other.m_value);
        public override string ToString() => m_value.ToString("0.###", CultureInfo.InvariantCulture);
    }
}
