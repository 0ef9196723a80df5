// Stand-in for the game's computing power (not the game's code): tenths of a TFlops held in an int.
using System;
using Mafi.Serialization;

namespace Mafi
{
    public readonly struct Computing : IEquatable<Computing>, IComparable<Computing>, IFormattable
    {
        public readonly int Value;

        public static readonly Computing Zero = default;
        public static readonly Computing MaxValue = new Computing(int.MaxValue);

        /// <summary>Tenths of a TFlops per unit of the value.</summary>
        public const int SCALE = 10;

        public Computing(int raw) { Value = raw; }

        public static Computing FromTFlops(int tflops) => new Computing(tflops * SCALE);

        public bool IsZero => Value == 0;
        public bool IsPositive => Value > 0;
        public bool IsNotPositive => Value <= 0;
        public Computing ScaledBy(Percent percent) => new Computing(percent.Apply(Value));

        public static Computing operator +(Computing a, Computing b) => new Computing(a.Value + b.Value);
        public static Computing operator -(Computing a, Computing b) => new Computing(a.Value - b.Value);
        public static Computing operator /(Computing a, int b) => new Computing(a.Value / b);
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
        public static void Serialize(Computing value, BlobWriter writer) => writer.WriteInt(value.Value);
        public static Computing Deserialize(BlobReader reader) => new Computing(reader.ReadInt());

        /// <summary>The value as the UI shows it.</summary>
        public Mafi.Localization.LocStrFormatted Format() => new Mafi.Localization.LocStrFormatted(ToString());

        public override string ToString() => (Value / (double)SCALE).ToString("0.#", System.Globalization.CultureInfo.InvariantCulture) + " TFlops";
        public string ToString(string format, IFormatProvider provider) => ToString();
    }

    public static class ComputingExtensions
    {
        public static Computing TFlops(this int value) => Computing.FromTFlops(value);
    }
}
