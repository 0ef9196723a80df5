// Stand-in for the game's mechanical power (not the game's code): kilowatts in an int.
using System;

namespace Mafi
{
    public readonly struct MechPower : IEquatable<MechPower>
    {
        public static readonly MechPower Zero = default;

        public readonly int Value;

        public MechPower(int kw) { Value = kw; }

        public static MechPower FromKw(int kw) => new MechPower(kw);

        public static MechPower operator *(MechPower a, int b) => new MechPower(a.Value * b);

        public bool Equals(MechPower other) => Value == other.Value;
        public override bool Equals(object obj) => obj is MechPower other && Equals(other);
        public override int GetHashCode() => Value;
        public override string ToString() => $"{Value} kW mech";
    }

    public static class MechPowerExtensions
    {
        public static MechPower KwMech(this int kw) => new MechPower(kw);
    }
}
