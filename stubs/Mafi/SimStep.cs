// Stand-in for the game's simulation (not the game's code): the number of a simulation step.
using System;

namespace Mafi
{
    public readonly struct SimStep : IEquatable<SimStep>
    {
        public readonly long Value;

        public SimStep(long value) { Value = value; }

        public static Duration operator -(SimStep a, SimStep b) => new Duration((int)(a.Value - b.Value));
        public static bool operator ==(SimStep a, SimStep b) => a.Value == b.Value;
        public static bool operator !=(SimStep a, SimStep b) => a.Value != b.Value;

        public bool Equals(SimStep other) => Value == other.Value;
        public override bool Equals(object obj) => obj is SimStep other && Equals(other);
        public override int GetHashCode() => Value.GetHashCode();
        public override string ToString() => Value.ToString();
    }
}
